/*
 * Runs the boss fight: the boss flies in to an entry point, then shuttles between x positions
 * while a coroutine fires a volley each second. Player projectiles lower Vida by one and update
 * two health sliders. Crossing 60 and then 20 starts a one-time stagger through Explosiones, which
 * halts attack and movement, spins the boss and turns it back. Reaching zero plays the death
 * sequence, awards points and shows the end screen. Atacar and Velocidad are shared by
 * FixedUpdate, both coroutines and the trigger handler.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Boss : MonoBehaviour
{

    /// <summary>
    /// CambiarDestino cycles these legs so destino's x goes 5.8, 0, -5.8, 0 and repeats, starting
    /// from Inicio.
    /// </summary>
    enum DestinoLugar
    {
        Inicio,CentroIzquierda,
        CentroDerecha,
        Izquierda,
        Derecha
    };

    Rigidbody rb;

    /// <summary>
    /// Entrada is true during the fly-in, Atacar gates both firing and damage, and the two
    /// explosion flags make each health-threshold stagger run once.
    /// </summary>
    bool Entrada=true;
    int Vida = 100;
    bool Atacar;
    bool PrimeraExplosion;
    bool SegundaExplosion;

    Vector3 destino = new Vector3(0f,1f,3.5f);
    float Velocidad = 2f;

    DestinoLugar MoverPara;
    /// <summary>
    /// Mover stops FixedUpdate from starting CambiarDestino again on every step while the boss
    /// waits at a destination.
    /// </summary>
    bool Mover = true;

    /// <summary>
    /// Needs at least nine entries, since the volley fired at 60 Vida or less uses indices 0 to 8.
    /// </summary>
    public Transform[] Armas;
    public GameObject Disparo;

    public GameObject FXHit;
    public GameObject FXHitMisil;
    public GameObject FXExplosion;
    public GameObject FXExplosionFinal;

    public Slider miVida1, miVida2;

    AudioSource miAudio1;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>();
        // The sliders come from the controller's VidaBoss children and replace any inspector
        // values, so Controlador.instancia must already be set when this Awake runs.
        miVida1 = Controlador.instancia.VidaBoss.transform.GetChild(0).GetComponent<Slider>();
        miVida2 = Controlador.instancia.VidaBoss.transform.GetChild(1).GetComponent<Slider>();
    }

    void Start()
    {
        // Pausing is off during the fly-in; FixedUpdate turns it back on when the boss reaches its
        // entry point.
        Controlador.instancia.SePuedePausar = false;
        StartCoroutine(DispararaArma());
    }

    /// <summary>
    /// Runs on each arrival at destino. Setting Atacar here means the first arrival starts the
    /// attack. It then waits 2 s while Vida is above 20, or one frame otherwise, and picks the next
    /// leg, or sends the boss toward z = -9 once the game is over.
    /// </summary>
    IEnumerator CambiarDestino()
    {
        Atacar = true;

        if (Vida > 20)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return null;
        }

        if (!Controlador.instancia.GameOver)
        {
            switch (MoverPara)
            {
                case DestinoLugar.Inicio:
                case DestinoLugar.Derecha:
                    MoverPara = DestinoLugar.CentroIzquierda;
                    destino = new Vector3(5.8f, 1, 3.5f);
                    break;
                case DestinoLugar.CentroIzquierda:
                    MoverPara = DestinoLugar.Izquierda;
                    destino = new Vector3(0, 1, 3.5f);
                    break;
                case DestinoLugar.CentroDerecha:
                    MoverPara = DestinoLugar.Derecha;
                    destino = new Vector3(0, 1, 3.5f);
                    break;
                case DestinoLugar.Izquierda:
                    MoverPara = DestinoLugar.CentroDerecha;
                    destino = new Vector3(-5.8f, 1, 3.5f);
                    break;
            }            
            Mover = true;
        }
        else
        {
            // Mover stays false on this branch, so no further leg is chosen after this destination
            // is reached.
            destino = new Vector3(transform.position.x, 1, -9f);

        }
    }

    /// <summary>
    /// Started once in Start. Each second it fires five weapons while Vida is above 60 and nine
    /// otherwise, but only while Atacar is true, so nothing fires during the fly-in or a stagger.
    /// </summary>
    IEnumerator DispararaArma()
    {

        while (!Controlador.instancia.GameOver)
        {
            yield return new WaitForSeconds(1f);

            if (Atacar)
            {
                SonidosEnemigos.instancia.SonidoDisparoBoss();

                if (Vida > 60)
                {
                    Instantiate(Disparo, Armas[0].position, Armas[0].rotation);
                    Instantiate(Disparo, Armas[1].position, Armas[1].rotation);
                    Instantiate(Disparo, Armas[2].position, Armas[2].rotation);
                    Instantiate(Disparo, Armas[3].position, Armas[3].rotation);
                    Instantiate(Disparo, Armas[4].position, Armas[4].rotation);

                }
                else
                {
                    Instantiate(Disparo, Armas[0].position, Armas[0].rotation);
                    Instantiate(Disparo, Armas[1].position, Armas[1].rotation);
                    Instantiate(Disparo, Armas[2].position, Armas[2].rotation);
                    Instantiate(Disparo, Armas[3].position, Armas[3].rotation);
                    Instantiate(Disparo, Armas[4].position, Armas[4].rotation);
                    Instantiate(Disparo, Armas[5].position, Armas[5].rotation);
                    Instantiate(Disparo, Armas[6].position, Armas[6].rotation);
                    Instantiate(Disparo, Armas[7].position, Armas[7].rotation);
                    Instantiate(Disparo, Armas[8].position, Armas[8].rotation);
                }

            }

        }
    }

    void FixedUpdate()
    {
        if (Vida > 0 && Velocidad > 0)
        {
            if (!Entrada)
            {
                // Inside FixedUpdate Time.deltaTime is the fixed step; with Velocidad 3 and a 0.02
                // s step the boss moves 0.06 units per step.
                float speed = Velocidad * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, destino, speed);

                float Distancia = Vector3.Distance(transform.localPosition, destino);

                if (Distancia <= 0.001f && Mover)
                {
                    Mover = false;
                    StartCoroutine(CambiarDestino());
                }
            }
            else
            {
                float speed = Velocidad * Time.deltaTime;

                transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 5, 8f), speed);
                // MoveTowards ends exactly on its target, so this exact comparison becomes true on
                // arrival at (0, 5, 8). The boss is then snapped to y = 1, turned 180 degrees and
                // sped up to 3.
                if (transform.position.z == 8f)
                {
                    Controlador.instancia.SePuedePausar = true;
                    Entrada = false;
                    Velocidad = 3f;
                    transform.position = new Vector3(0, 1, 8f);
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                    Controlador.instancia.DesactivarAnimatorVidaBoss();
                }
            }
        }
    }

    /// <summary>
    /// Only Disparo, Misil and Plasma colliders count. Each is destroyed and leaves a hit effect
    /// parented to the boss, but Vida drops only while Atacar is true.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Disparo") || other.CompareTag("Misil") || other.CompareTag("Plasma"))
        {
            miAudio1.Play();

            if (other.CompareTag("Misil"))
            {
                Instantiate(FXHitMisil, other.transform.position, Quaternion.identity, transform);
            }
            else
            {
                Instantiate(FXHit, other.transform.position, Quaternion.identity, transform);
            }         

            Destroy(other.gameObject);

            if (Atacar)
            {
                Vida -= 1;
               
                if (Vida > 0)
                {
                    // Integer division: Vida 100 gives 55 and Vida 1 gives 5.
                    miVida1.value = (Vida / 2) + 5;
                    miVida2.value = (Vida / 2) + 5;
                    // The first hit that brings Vida to 60 starts the first stagger, and the first
                    // at 20 or below starts the second.
                    if (Vida <= 60 && Vida>20)
                    {
                        
                        if (!PrimeraExplosion)
                        {
                            PrimeraExplosion = true;
                          
                            StartCoroutine(Explosiones());
                        }
                    }
                    else if(Vida <= 20)
                    {
                        if (!SegundaExplosion)
                        {
                            SegundaExplosion = true;
                          
                            StartCoroutine(Explosiones());
                        }
                    }
                }
                else
                {
                    StartCoroutine(Explosiones());
                }
            }
        }
    }

    /// <summary>
    /// Shared by both staggers and the death: it stops attack and movement, then after one frame
    /// turns off the child Animator and Light, spins the rigidbody about y and spawns an explosion.
    /// </summary>
    IEnumerator Explosiones()
    {
        Atacar = false;
        Velocidad = 0f;
        yield return null;
        GetComponentInChildren<Animator>().enabled = false;
        GetComponentInChildren<Light>().enabled = false;
        rb.angularVelocity = new Vector3(0, 10, 0);
       
        SonidosEnemigos.instancia.SonidoExplosion();
        Instantiate(FXExplosion, transform.position, Quaternion.identity);
        // While Vida is above zero the boss recovers: after five seconds it stops spinning and
        // turns back with pausing disabled. It then restores light and animation, with speed 2
        // above 20 Vida and 3 otherwise.
        if (Vida > 0)
        {

            yield return new WaitForSeconds(5f);
            Controlador.instancia.SePuedePausar = false;
           
            rb.angularVelocity = Vector3.zero;
            Quaternion giroFinal = Quaternion.Euler(0f, 180f, 0f);
            // The spin stops and the boss turns at 50 degrees per second until it faces the
            // ships again.
            while (Quaternion.Angle(transform.rotation, giroFinal) > 0f)
            {
                transform.rotation = Quaternion.RotateTowards
                (transform.rotation, giroFinal, Time.deltaTime * 50f);
                yield return null;
            }
         
            Controlador.instancia.SePuedePausar = true;

            GetComponentInChildren<Animator>().enabled = true;
            GetComponentInChildren<Light>().enabled = true;

            if (Vida > 20)
            {
                Velocidad = 2f;
            }
            else
            {
                Velocidad = 3f;
            }
            Atacar = true;
        }
        else
        {
            // At zero Vida the camera shakes for 0.4 s. Explosions follow at 0.5 s and 0.4 s gaps,
            // then after 0.3 s the final effect, 1000 points and the end screen.
            Camara.instancia.shakeDuracion = 0.4f;
            MoverFondo.instancia.ResetearPosicion();

            SonidosEnemigos.instancia.SonidoExplosion();
            Instantiate(FXExplosion, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.5f);
            SonidosEnemigos.instancia.SonidoExplosion();
            Instantiate(FXExplosion, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.4f);
            SonidosEnemigos.instancia.SonidoExplosion();
            Instantiate(FXExplosion, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.3f);
            SonidosEnemigos.instancia.SonidoExplosion();
            Instantiate(FXExplosionFinal, transform.position, FXExplosionFinal.transform.rotation);
          
            Controlador.instancia.AgregarPuntos(1000);
            Controlador.instancia.MostrarFinal();

            Destroy(gameObject);
        }
    }
}
