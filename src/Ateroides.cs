/*
 * An asteroid that spins and drifts at a random speed and removes itself after six seconds. On any
 * trigger contact it plays its sound, spawns an explosion and hides itself. It gives 10 points for
 * player shots or missiles.
 */
using UnityEngine;

public class Ateroides : MonoBehaviour
{

    Rigidbody rb;

    public GameObject FXExplosion;

    AudioSource miAudio1;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>();
    }

    void Start()
    {

        float rotacion = Random.Range(5f, 10f);
        rb.angularVelocity = Random.insideUnitSphere * rotacion;
        float speed = Random.Range(3f, 5f);
        rb.velocity = new Vector3(1, 0, -0.2f) * speed;
        Destroy(gameObject, 6f);
    }

    public void OnTriggerEnter(Collider other)
    {
        miAudio1.Play();
        Instantiate(FXExplosion, transform.position, Quaternion.identity);
        // The collider and mesh are switched off instead of destroying at once, so the AudioSource
        // can keep playing for the one second before Destroy.
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponentInChildren<MeshRenderer>().enabled = false;
      
        Destroy(gameObject,1f);

        if (other.CompareTag("DisparoEnemigo"))
        {
            Destroy(other.gameObject);
        }
        if (other.CompareTag("Disparo"))
        {
            Destroy(other.gameObject);
            Controlador.instancia.AgregarPuntos(10);
         
           
        }
        if (other.CompareTag("Misil"))
        {
     
            Controlador.instancia.AgregarPuntos(10);       

        }        
    }

}
