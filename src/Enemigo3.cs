/*
 * Drives a heavy bomber that flies along its negative up axis at 4 units per second for 6 seconds.
 * While the game runs, it drops MisilBomba from its Arma point. It takes five Disparo hits or one
 * Misil or Plasma and gives 200 points. On destruction it updates Controlador's counters depending
 * on whether it was killed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemigo3 : MonoBehaviour
{
    public Transform Arma;
    public GameObject MisilBomba;
    private Rigidbody rb;
    public GameObject FXHit;
    public GameObject FXExplosion;
    private int Vida = 5;
    private AudioSource miAudio1 = null;


    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>(); 
    }

    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = transform.up * -4f;
        Destroy(gameObject, 6f);
        StartCoroutine(SoltarBomba());
    }

    /// <summary>
    /// Bombs fall every second, or every 0.7 s after wave 30. The loop ends with the object,
    /// because Unity stops a destroyed object's coroutines.
    /// </summary>
    IEnumerator SoltarBomba()
    {
        while (!Controlador.instancia.GameOver)
        { 
            if(Controlador.instancia.Oleada>30)
                yield return new WaitForSeconds(0.7f);
            else
                yield return new WaitForSeconds(1f);
            
            Instantiate(MisilBomba, Arma.position, Quaternion.identity);
        }        
    }

    public void OnTriggerEnter(Collider other)
    {
        // The Vida > 0 guard keeps a second hit in the same frame from being counted after the
        // kill.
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
                Controlador.instancia.AgregarPuntos(200);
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
    /// Vida == 0 marks a kill or a ram, counted against the wave. Expiry by the 6 s timer
    /// decrements EnemigosCreados instead.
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
