/*
 * Drives a fast enemy that flies straight along its negative up axis and removes itself after 5
 * seconds. A kill gives 100 points. OnDestroy tells Controlador whether the ship was killed or
 * simply expired.
 */
using UnityEngine;

public class Enemigo2 : MonoBehaviour
{
    private Rigidbody rb;
    private int Vida = 1;
    public GameObject FXHit;
    public GameObject FXExplosion;
    private AudioSource miAudio1 = null;


    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Below wave 20 the speed is 4 to 4.5 with one hit point. From wave 20 it is 4.5 to 5 with
        // two.
        if (Controlador.instancia.Oleada < 20)
        {
            rb.velocity = transform.up * -Random.Range(4f, 4.5f);
        }
        else if (Controlador.instancia.Oleada >= 20)
        {
            rb.velocity = transform.up * -Random.Range(4.5f, 5f);
            Vida = 2;
        }
        Destroy(gameObject, 5f);
    }

    public void OnTriggerEnter(Collider other)
    {
        // A Misil or Plasma kills at once, and a Disparo removes one point. The Vida > 0 check
        // keeps hits in the same frame from counting after the kill.
        if (Vida > 0 && (other.CompareTag("Disparo") || other.CompareTag("Misil") || other.CompareTag("Plasma")))
        {
            miAudio1.Play();
            if (other.CompareTag("Misil") || other.CompareTag("Plasma"))
            {
                Vida = 0;
            }
            else
            {
                Vida--;
                Controlador.instancia.ConMisiles = false;
            }
            Destroy(other.gameObject);
            if (Vida > 0)
            {
                Instantiate(FXHit, other.transform.position, Quaternion.identity, transform);
            }
            else
            {
                SonidosEnemigos.instancia.SonidoExplosion();
                Camara.instancia.shakeDuracion = 0.4f;
                Instantiate(FXExplosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
                MoverFondo.instancia.ResetearPosicion();
                Controlador.instancia.AgregarPuntos(100);
            }
        }

        if (other.CompareTag("Player"))
        {
            SonidosEnemigos.instancia.SonidoExplosion();
            Vida = 0;
            Camara.instancia.shakeDuracion = 0.4f;
            Instantiate(FXExplosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
            MoverFondo.instancia.ResetearPosicion();
        }
    }

    /// <summary>
    /// Vida is 0 only after a kill or a ram into the player, and that counts against the wave. A
    /// ship removed by the 5 s timer still has Vida, so it decrements EnemigosCreados instead.
    /// </summary>
    public void OnDestroy()
    {
        if (Vida == 0)
        {
            Controlador.instancia.EnemigosXOleadaQuedan--;
        }
        else
        {
            Controlador.instancia.EnemigosCreados--;
        }
    }
}
