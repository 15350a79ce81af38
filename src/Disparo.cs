/*
 * Moves a projectile straight ahead and removes it after one second. If it touches a "Disparo" or
 * "Plasma" object while FXHit is set, it spawns that effect and removes itself.
 */
using UnityEngine;

public class Disparo : MonoBehaviour
{
    private Rigidbody rb;
    public float Velocidad;
    public GameObject FXHit;

    // Use this for initialization
    public void Awake ()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Start ()
    {
        // Velocity is set only once; rb is already assigned because Awake runs before Start.
        rb.velocity = transform.forward * Velocidad;
        Destroy(gameObject, 1f);
    }

    public void OnTriggerEnter (Collider other)
    {
        // Without FXHit assigned, both collision cases are skipped.
        if (other.CompareTag("Disparo") && FXHit != null)
        {
            VocesRadio.voz.SonidoDisparoVSDisparo();
            Instantiate(FXHit, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            Destroy(gameObject);
            Controlador.instancia.AgregarPuntos(100);
        }

        // The plasma object survives; only this projectile is destroyed.
        if (other.CompareTag("Plasma") && FXHit != null)
        {
            Instantiate(FXHit, other.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

    }
}
