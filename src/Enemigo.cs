/*
 * Drives a wandering enemy that picks a random point, flies there, fires one shot on arrival, then
 * waits and picks again. The coroutine CambiarDestino sets destino and Mover, and FixedUpdate
 * moves and tilts the ship toward that point and restarts the coroutine when it arrives. Hits
 * lower Vida. A kill may drop one power-up, chosen at random and gated by shared flags on
 * Controlador, and adds 50 points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemigo : MonoBehaviour
{
    /// <summary>
    /// Hit points: a Disparo removes one, while a Misil or Plasma kills outright. Start raises this
    /// to 3 from wave 15.
    /// </summary>
    private int Vida = 2;
    private float Velocidad = 5f;
    private bool Mover;
    private Vector3 destino = new Vector3(0f, 1f, 0f);
    /// <summary>
    /// Which way the ship banks. Girar flips it, and FixedUpdate reads it to choose a roll of +12
    /// or -12 degrees.
    /// </summary>
    private bool GirandoDerecha = true;
    public Transform Arma;
    public GameObject Disparo;
    public GameObject FXHit;
    public GameObject FXExplosion;
    public GameObject PowerUpVida;
    public GameObject PowerUpEscudo;
    public GameObject PowerUpMisiles;
    public GameObject PowerUpDisparo;
    public GameObject PowerUpDemoledor;
    private AudioSource miAudio1 = null;

    public void Awake()
    {
        miAudio1 = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CambiarDestino());

        // From wave 15 the speed is drawn between 5 and 5.5, and one more Disparo hit is needed.
        if (Controlador.instancia.Oleada >= 15)
        {
            Velocidad = Random.Range(5f,5.5f);
            Vida = 3;
        }
    }

    /// <summary>
    /// Waits half a second so the ship pauses after each shot, then picks x in [-8, 8] and z in [1,
    /// 4] at height 1. Girar runs only when the new x lies against the current bank; at x = 3
    /// banking right with target x = -5, it flips to left. After game over the ship heads to z = 8
    /// with Mover left false, so it never fires or picks again.
    /// </summary>
    IEnumerator CambiarDestino()
    {
        yield return new WaitForSeconds(0.5f);
        if (!Controlador.instancia.GameOver)
        {            
            float x = Random.Range(-8f, 8f);
            float z = Random.Range(1f, 4f);
            destino = new Vector3(x, 1f, z);

            if (transform.localPosition.x > x && GirandoDerecha)
            {
                Girar();
            }
            else if (transform.localPosition.x < x && !GirandoDerecha)
            {
                Girar();
            }

            Mover = true;
        }
        else
        {
            destino = new Vector3(transform.position.x, 1f, 8f);
        }
    }

    private void Girar()
    {
        GirandoDerecha = !GirandoDerecha;       
    }

    private void FixedUpdate()
    {
        // In FixedUpdate Time.deltaTime is the fixed step, so at speed 5 and a 0.02 s step the
        // ship moves 0.1 units and turns 1 degree per call.
        float paso = Velocidad * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, destino, paso);
        float anguloZ = 12f;

        if (!GirandoDerecha) anguloZ = -12;

        if (Mover)
        {
            Quaternion miRotacion = Quaternion.Euler(-90f + anguloZ, 90f, 90f);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, miRotacion, paso*10f);
        }

        // MoveTowards lands exactly on destino on its last step, so the 0.001 threshold catches
        // arrival. Clearing Mover makes the shot fire once per destination before the coroutine
        // restarts.
        float distancia = Vector3.Distance(transform.localPosition, destino);
        if (distancia <= 0.001f && Mover)
        {            
            if (!Controlador.instancia.GameOver)
            {
                SonidosEnemigos.instancia.SonidoDisparo();
                Instantiate(Disparo, Arma.position, Quaternion.identity);
            }
            Mover = false;
            StartCoroutine(CambiarDestino());
        }

        // While waiting for a new destination, the roll eases back to level.
        if (!Mover)
        {
            Quaternion miRotacion = Quaternion.Euler(-90f, 90f, 90f);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, miRotacion, paso * 10f);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!Controlador.instancia.GameOver)
        {
            if (other.CompareTag("Enemigo"))
            {
                // Touching another enemy makes the current spot the destination. The next
                // FixedUpdate then sees arrival, fires, and picks a new point.
                destino = transform.localPosition;
            }
        }

        // The Vida > 0 check stops a second projectile in the same frame from killing the ship
        // again, since Destroy only takes effect at the end of the frame.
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
                // Disabling the collider stops further triggers on the dying ship.
                GetComponent<MeshCollider>().enabled = false;
                SonidosEnemigos.instancia.SonidoExplosion();
                Camara.instancia.shakeDuracion = 0.4f;
                Instantiate(FXExplosion, transform.position, Quaternion.identity);
                // A drop happens only while no other power-up is shown and the ship is below z =
                // 5.
                if (!Controlador.instancia.PowerUpMostrado)
                {
                    if (transform.position.z < 5f)
                    {
                        // The int overload excludes its maximum, giving 0 to 7. Life takes 3 of
                        // the 8 values, each other power-up takes 1, and 7 drops nothing. A case
                        // whose gate fails also drops nothing.
                        int miEleccion = Random.Range(0, 8);
                        switch (miEleccion)
                        {
                            case 0:
                            case 1:
                            case 2:
                                if (!Controlador.instancia.ConVida)
                                {
                                    Controlador.instancia.PowerUpMostrado = true;
                                    Instantiate(PowerUpVida, transform.position, Quaternion.identity);
                                    PrimerPowerUpDecirCompartir();
                                }
                                break;
                            case 3:
                                if (!Controlador.instancia.ConEscudo && Controlador.instancia.Oleada > 2)
                                {
                                    Controlador.instancia.PowerUpMostrado = true;
                                    Instantiate(PowerUpEscudo, transform.position, Quaternion.identity);
                                    PrimerPowerUpDecirCompartir();
                                }
                                break;
                            case 4:
                                if (!Controlador.instancia.ConMisiles)
                                {
                                    Controlador.instancia.PowerUpMostrado = true;
                                    Instantiate(PowerUpMisiles, transform.position, Quaternion.identity);
                                    PrimerPowerUpDecirCompartir();
                                }
                                break;
                            case 5:
                                if (!Controlador.instancia.ConDisparo && Controlador.instancia.Oleada > 1)
                                {
                                    Controlador.instancia.PowerUpMostrado = true;
                                    Instantiate(PowerUpDisparo, transform.position, Quaternion.identity);
                                    PrimerPowerUpDecirCompartir();
                                }
                                break;
                            case 6:
                                if (!Controlador.instancia.ConDestructor && Controlador.instancia.Oleada > 14)
                                {
                                    Controlador.instancia.PowerUpMostrado = true;
                                    Instantiate(PowerUpDemoledor, transform.position, Quaternion.identity);
                                    PrimerPowerUpDecirCompartir();
                                }
                                break;
                        }
                    }
                }
                Destroy(gameObject);
                MoverFondo.instancia.ResetearPosicion();
                Controlador.instancia.AgregarPuntos(50);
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
    /// Runs on every destruction, whether from a kill or a ram, and updates both wave counters.
    /// </summary>
    public void OnDestroy()
    {
        Controlador.instancia.CantidadEnemigosEstaticos++;
        Controlador.instancia.EnemigosXOleadaQuedan--;
    }

    /// <summary>
    /// Outside survival mode, plays the radio line only for the first power-up dropped, then clears
    /// the flag.
    /// </summary>
    private void PrimerPowerUpDecirCompartir()
    {
        if (!Controlador.instancia.ModoSurviver)
        {
            if (Controlador.instancia.PrimerPowerUp)
            {
                Controlador.instancia.PrimerPowerUp = false;
                VocesRadio.voz.GladosCompartirPowerUp();
            }
        }       
    }
}
