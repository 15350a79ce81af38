/*
 * Drives a large side gunship that flies in to (PosX, 1, 2.3), turns to face Objetivo while
 * rocking its pitch, and launches a missile aimed at Objetivo every 2 seconds. PosX picks the
 * side: a negative value mirrors the model and flips both the yaw offset and the missile sound. On
 * game over a live ship flies out sideways to x = 11 or -11 and removes itself. A kill gives 500
 * points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemigo4 : MonoBehaviour
{
    /// <summary>
    /// Hit points: a Disparo removes 1, a Misil removes 10 so two missiles kill, and a Plasma
    /// removes all.
    /// </summary>
    private int Vida = 20;
    public Transform Arma;
    public GameObject MisilEnemigo;
    public GameObject FXHit;
    public GameObject FXExplosion;
    public Transform Objetivo;
    public float PosX;
    private float Velocidad = 4f;
    private bool Entrada = true;
    private AudioSource miAudio1 = null;
    private float AnguloX = -30f;
    private bool BandeoAbajo = true;

    public void Awake()
    {
        miAudio1 = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DispararMisil());
        // A negative y scale mirrors the model for the left side.
        if(PosX < 0f) transform.localScale = new Vector3(0.28f, -0.28f, 0.28f);
    }

    IEnumerator DispararMisil()
    {
        while (!Controlador.instancia.GameOver)
        {
            // The wait comes first, so the first missile leaves 2 s after Start. GameOver is
            // checked again after each wait.
            yield return new WaitForSeconds(2f);

            if (!Controlador.instancia.GameOver)
            {
                if (PosX < 0f)
                {
                    SistemaSonido.instancia.SonidoMisilP1();
                }
                else
                {
                    SistemaSonido.instancia.SonidoMisilP2();
                }
                // Sets Objetivo on the prefab's MisilEnemigo component, then clones the prefab at
                // the Arma point and rotation.
                MisilEnemigo.GetComponent<MisilEnemigo>().Objetivo = Objetivo;
                Instantiate(MisilEnemigo, Arma.position, Arma.rotation);
            }
        }
    }

    private void FixedUpdate()
    {
        if (!Controlador.instancia.GameOver)
        {
            if (Objetivo != null && Vida > 0)
            {
                // Seguir al player
                Vector3 direccion = (Objetivo.position - transform.position).normalized;
                // Atan2(x, z) gives the yaw toward the target in degrees, measured from +z. The
                // ±90 offset depends on which side the ship is on.
                float anguloY = Mathf.Atan2(direccion.x, direccion.z) * Mathf.Rad2Deg;
                Quaternion rotQ = Quaternion.Euler(AnguloX, anguloY + 90f, 90f);
                if(PosX < 0f) rotQ = Quaternion.Euler(AnguloX, anguloY - 90f, 90f);
                
                // Slerp clamps its t to 1, so a t of 10 sets the rotation straight to rotQ each
                // step.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotQ, 10f);

                // Bandeo
                if (BandeoAbajo)
                {
                    // AnguloX swings between -30 and -40 at 20 degrees per second, so each
                    // half-swing takes 0.5 s. MoveTowards reaches the end value exactly, which
                    // lets the == checks flip the direction.
                    AnguloX = Mathf.MoveTowards(AnguloX, -40f, 20f * Time.deltaTime);
                    if (AnguloX == -40f)
                    {
                        BandeoAbajo = false;
                    }
                }
                else
                {
                    AnguloX = Mathf.MoveTowards(AnguloX, -30f, 20f * Time.deltaTime);
                    if (AnguloX == -30f)
                    {
                        BandeoAbajo = true;
                    }
                }
            }

            if (Entrada)
            {
                float paso = Velocidad * Time.deltaTime;
                // Entrada ends when x lands exactly on PosX, which MoveTowards gives on its final
                // step.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(PosX, 1f, 2.3f), paso);
                if (transform.position.x == PosX)
                {
                    Entrada = false;
                }
            }
        }
        else
        {
            // Only a live ship flies off. The exact-equality checks work because MoveTowards snaps
            // onto the target point.
            if (Vida > 0)
            {
                float paso = Velocidad * Time.deltaTime;
                if (PosX < 0f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(-11f, 1f, 2.3f), paso);
                    if (transform.position.x == -11f)
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(11f, 1f, 2.3f), paso);
                    if (transform.position.x == 11f)
                    {
                        Destroy(gameObject);
                    }
                }   
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (Vida > 0 && (other.CompareTag("Disparo") || other.CompareTag("Misil") || other.CompareTag("Plasma")))
        {
            miAudio1.Play();
            if (other.CompareTag("Misil"))
            {
                Vida = Vida - 10;
            }
            else if (other.CompareTag("Plasma"))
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
                Controlador.instancia.AgregarPuntos(500);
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
    /// Counts against the wave on any destruction, including the fly-out after game over.
    /// </summary>
    public void OnDestroy()
    {
        Controlador.instancia.EnemigosXOleadaQuedan--;
    }
}
