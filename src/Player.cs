/*
 * Controls one ship of a two-player shooter. Update fires shots or missiles on a per-player
 * joystick button, FixedUpdate steers the ship and clamps it to its half of the field, and
 * OnTriggerEnter applies damage or power-ups. These handlers share Vida, Misiles, Cadencia and
 * Escudo with three coroutines: PuedeDisparar reopens the fire gate after Cadencia seconds,
 * QuitarEscudo runs the shield timer and QuitarCadencia runs the rapid-fire timer. Health and the
 * power-up icons are mirrored to UI elements, and flags on Controlador gate input and record game
 * over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Player : MonoBehaviour
{
    private Rigidbody rb;
    /// <summary>
    /// True while a shield pickup is active; hits then do no damage, except from the boss.
    /// </summary>
    private bool Escudo;
    /// <summary>
    /// Start replaces this with 10 × Dificultad, which is also the cap for healing.
    /// </summary>
    private int Vida = 10;
    private float Velocidad = 8.0f;
    /// <summary>
    /// Seconds between shots: 0.3 by default, 1.0 while missiles remain and 0.1 during rapid fire.
    /// PuedeDisparar reads it when each shot is taken.
    /// </summary>
    private float Cadencia = 0.3f;
    /// <summary>
    /// Fire gate: each shot clears it and PuedeDisparar sets it again, so holding the button fires
    /// once per Cadencia.
    /// </summary>
    private bool Disparar = true;
    /// <summary>
    /// Missiles left from a PowerMisiles pickup; while above zero, the fire button launches a
    /// missile instead of a normal shot.
    /// </summary>
    private int Misiles;

    public Slider miVida;
    
    public GameObject PowerUpEscudoIcon;
    public GameObject PowerUpArmaIcon;
    public Transform Arma;
    public GameObject Disparo;
    public GameObject Misil;
    public GameObject FXHit;
    public GameObject FXExplosion;
    public GameObject Demoledor;
    public Sprite IconoNormal;
    public Sprite IconoEscudo;
    public Sprite IconoRafaga;

    private AudioSource miAudio1;
    /// <summary>
    /// Selects the left or right controls, fire button and screen half.
    /// </summary>
    public bool PlayerIzquierdo=true;
    /// <summary>
    /// Smoothed stick values, carried between physics steps so speed eases toward the stick
    /// position.
    /// </summary>
    private float MovimientoH = 0f;
    private float MovimientoV = 0f;
    /// <summary>
    /// Set by a body collision while shielded; QuitarEscudo ends the shield at its next half-second
    /// tick.
    /// </summary>
    private bool ForzarPerderEscudo;
    
    

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>();

    }

    public void Start()
    {
        // Max health scales with difficulty; for example, Dificultad 2 gives a 20-point bar.
        miVida.maxValue = 10 * Controlador.instancia.Dificultad;
        Vida = 10 * Controlador.instancia.Dificultad;
        miVida.value = Vida;
    }

    public void Update()
    {
        // Firing runs only while the game is not over, movement has been enabled and the game is
        // not paused.
        if (!Controlador.instancia.GameOver)
        {
            if (Controlador.instancia.IniciarMovimientos)
            {
                if (!Controlador.instancia.Pausa)
                {
                    if (PlayerIzquierdo)
                    {

                        // GetKey rather than GetKeyDown lets a held button keep firing at the
                        // Cadencia rate.
                        if (Disparar && Input.GetKey(KeyCode.Joystick1Button4))
                        {
                            Disparar = false;
                            if (Misiles > 0)
                            {
                                SistemaSonido.instancia.SonidoMisilP1();
                                Misiles--;
                                // The missile spawns 0.3 units below the ship's centre rather than
                                // at the gun.
                                Instantiate(Misil, new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z), Quaternion.identity);
                                // A pickup gives ten missiles, so each launch removes a tenth of
                                // the gauge, from 1 down to 0.
                                PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount -= 0.1f;
                                PowerUpArmaIcon.GetComponentInChildren<Text>().text = Misiles.ToString();
                                // Out of missiles: clear the counter and return to the default
                                // 0.3-second rate.
                                if (Misiles == 0)
                                {
                                    PowerUpArmaIcon.GetComponentInChildren<Text>().text = string.Empty;
                                    Cadencia = 0.3f;
                                    PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
                                }
                            }
                            else
                            {
                                SistemaSonido.instancia.SonidoDisparoP1();
                                Instantiate(Disparo, Arma.position, Quaternion.identity);
                            }
                            StartCoroutine(PuedeDisparar());
                        }
                    }
                    else
                    {
                        // Same firing logic as the left player, but on button 5 and the second
                        // player's sound channel.
                        if (Disparar && Input.GetKey(KeyCode.Joystick1Button5))
                        {
                            Disparar = false;
                            if (Misiles > 0)
                            {
                                SistemaSonido.instancia.SonidoMisilP2();
                                Misiles--;
                                Instantiate(Misil, new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z), Quaternion.identity);
                                PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount -= 0.1f;
                                PowerUpArmaIcon.GetComponentInChildren<Text>().text = Misiles.ToString();
                                if (Misiles == 0)
                                {
                                    PowerUpArmaIcon.GetComponentInChildren<Text>().text = string.Empty;
                                    Cadencia = 0.3f;
                                    PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
                                }
                            }
                            else
                            {
                                SistemaSonido.instancia.SonidoDisparoP2();
                                Instantiate(Disparo, Arma.position, Quaternion.identity);
                            }
                            StartCoroutine(PuedeDisparar());
                        }
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (Controlador.instancia.IniciarMovimientos)
        {
            // After game over the ship stays on screen, slowed to speed 1 with its icons hidden.
            if (Controlador.instancia.GameOver)
            {
                // The voice plays only on the first step after game over, because Velocidad is set
                // to 1 right below.
                if(Velocidad > 1.0f)
                {
                    VocesRadio.voz.SonidoGameOver();
                }
                Velocidad = 1.0f;
                transform.GetChild(0).gameObject.SetActive(false);
                PowerUpEscudoIcon.SetActive(false);
                PowerUpArmaIcon.SetActive(false);
            }

            if (PlayerIzquierdo)
            {
                // MoveTowards limits the change to 3 per second, so going from rest to full stick
                // takes about a third of a second.
                MovimientoH = Mathf.MoveTowards(MovimientoH, Input.GetAxis("leftstick1horizontal"), Time.deltaTime * 3);
                MovimientoV = Mathf.MoveTowards(MovimientoV, Input.GetAxis("leftstick1vertical"), Time.deltaTime * 3);
            }
            else
            {
                MovimientoH = Mathf.MoveTowards(MovimientoH, Input.GetAxis("rightstick1horizontal"), Time.deltaTime * 3);
                MovimientoV = Mathf.MoveTowards(MovimientoV, Input.GetAxis("rightstick1vertical"), Time.deltaTime * 3);
            }

            // The vertical stick is negated for z, and the vertical velocity from physics is kept.
            rb.velocity = new Vector3(MovimientoH * Velocidad, rb.velocity.y, MovimientoV * -Velocidad);
            // Banks the ship by sideways speed: at an x velocity of 8 the first angle is -90 + 24
            // = -66 degrees.
            rb.rotation = Quaternion.Euler(-90 - rb.velocity.x * -3, 90, 90);

            // The left player is held to x from -8.4 to -0.85 and the right player to x from 0.85
            // to 8.4, leaving a gap between the halves; both share the z range.
            if (PlayerIzquierdo)
            {
                rb.position = new Vector3
                    (
                        Mathf.Clamp(rb.position.x, -8.40f, -0.85f),
                        rb.position.y,
                        Mathf.Clamp(rb.position.z, -3.60f, 4.00f)
                    );
            }
            else
            {
                rb.position = new Vector3
                    (
                        Mathf.Clamp(rb.position.x, 0.85f, 8.4f),
                        rb.position.y,
                        Mathf.Clamp(rb.position.z, -3.60f, 4.00f)
                    );
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Hostile tags are handled here; pickups are handled below.
        if (other.CompareTag("DisparoEnemigo") || other.CompareTag("Ateroide") || other.CompareTag("MisilEnemigo") || other.CompareTag("Enemigo") || other.CompareTag("Kamicasi") || other.CompareTag("Boss") || other.CompareTag("Minas"))
        {

            if (!Escudo)
            {

                // Asteroid hits play no hit sound.
                if (!other.CompareTag("Ateroide"))
                {
                    miAudio1.Play();
                }

                // Damage: enemy missile 2; enemy body, kamikaze or mine 5; boss all remaining
                // health; enemy shot or asteroid 1.
                if (other.CompareTag("MisilEnemigo"))
                {
                    Vida -= 2;
                }
                else if (other.CompareTag("Enemigo") || other.CompareTag("Kamicasi") || other.CompareTag("Minas"))
                {
                    Vida -= 5;
                }
                else if (other.CompareTag("Boss"))
                {
                    Vida = 0;
                }
                else
                {
                    Vida -= 1;
                }

                miVida.value = Vida;
                // Shakes the camera for 0.4 seconds.
                Camara.instancia.shakeDuracion = 0.4f;

                if (Vida > 0)
                {
                    // Only enemy shots are consumed on hit; other hostiles stay.
                    if (other.CompareTag("DisparoEnemigo"))
                    {
                        Instantiate(FXHit, other.transform.position, Quaternion.identity, transform);
                        Destroy(other.gameObject);
                    }
                    VocesRadio.voz.SonidoDaño();
                    // Reports this side's remaining health to Controlador.
                    Controlador.instancia.VidaControl(PlayerIzquierdo, Vida);
                }
                else
                {
                    SistemaSonido.instancia.SonidoExplosion();
                    Controlador.instancia.GameOver = true;
                    Instantiate(FXExplosion, transform.position, Quaternion.identity);
                    PowerUpEscudoIcon.SetActive(false);
                    PowerUpArmaIcon.SetActive(false);
                    // Destruction takes effect after this frame, so the rest of the method still
                    // runs; because GameOver is now set, the pickup section is skipped.
                    Destroy(gameObject);
                }

                // Runs on every unshielded hit, whether fatal or not.
                MoverFondo.instancia.ResetearPosicion();


            }
            else
            {
                if (!other.CompareTag("Ateroide"))
                {
                    miAudio1.Play();
                }

                if (other.CompareTag("DisparoEnemigo"))
                {
                    Instantiate(FXHit, other.transform.position, Quaternion.identity, transform);
                    Destroy(other.gameObject);
                }
                // Enemy bodies do no damage through the shield, but they end it early through
                // ForzarPerderEscudo.
                if (other.CompareTag("Enemigo") || other.CompareTag("Kamicasi") || other.CompareTag("Minas"))
                {
                    ForzarPerderEscudo = true;
                }

                // The boss kills even through the shield, with the same steps as a fatal
                // unshielded hit.
                if (other.CompareTag("Boss"))
                {
                    SistemaSonido.instancia.SonidoExplosion();
                    Vida = 0;
                    Camara.instancia.shakeDuracion = 0.4f;
                    Controlador.instancia.GameOver = true;
                    Instantiate(FXExplosion, transform.position, Quaternion.identity);
                    MoverFondo.instancia.ResetearPosicion();
                    miVida.value = Vida;
                    PowerUpEscudoIcon.SetActive(false);
                    PowerUpArmaIcon.SetActive(false);
                    Destroy(gameObject);
                }
            }
        }

        // Pickups are ignored once the game is over, including right after a fatal hit earlier in
        // this call.
        if (!Controlador.instancia.GameOver)
        {
            if (other.CompareTag("PowerVida"))
            {
                // Heals half the maximum, capped at the maximum: with Dificultad 2 and Vida 18, 18
                // + 10 = 28 is cut to 20.
                Vida += 5 * Controlador.instancia.Dificultad;

                if (Vida > 10 * Controlador.instancia.Dificultad)
                {
                    Vida = 10 * Controlador.instancia.Dificultad;
                }

                miVida.value = Vida;
                Controlador.instancia.VidaControl(PlayerIzquierdo, Vida);
                Controlador.instancia.AgregarPuntos(5);
                    Trofeos.trofeo.MostrarTrofeoOtros(0);

            }

            if (other.CompareTag("PowerEscudo"))
            {
                // A second shield pickup while shielded is ignored, so the timer is neither
                // restarted nor doubled.
                if (!Escudo)
                {
                    Escudo = true;
                    Controlador.instancia.ConEscudo = true;
                    // The sphere collider is enabled only for the shield's lifetime; QuitarEscudo
                    // disables it.
                    GetComponent<SphereCollider>().enabled = true;
                    transform.GetChild(2).GetChild(1).localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    transform.GetChild(2).gameObject.SetActive(true);
                    PowerUpEscudoIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                    PowerUpEscudoIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoEscudo;
                    StartCoroutine(QuitarEscudo());
                    Controlador.instancia.AgregarPuntos(5);
                    Trofeos.trofeo.MostrarTrofeoOtros(1);
                }
            }

            if (other.CompareTag("PowerMisiles"))
            {
                Controlador.instancia.ConMisiles = true;
                // If rapid fire is active, its flag is cleared; the running QuitarCadencia sees
                // Misiles above zero and stops without restoring the default rate.
                if (Cadencia == 0.1f)
                {
                    Controlador.instancia.ConDisparo = false;
                }
                Misiles = 10;
                // Missiles fire once per second.
                Cadencia = 1.0f;
                PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                PowerUpArmaIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoNormal;
                PowerUpArmaIcon.GetComponentInChildren<Text>().text = Misiles.ToString();
                Controlador.instancia.AgregarPuntos(5);
                Trofeos.trofeo.MostrarTrofeoOtros(2);
            }

            if (other.CompareTag("PowerDisparo"))
            {
                // Ignored while rapid fire is already running; otherwise it drops any missiles
                // left and starts a fresh 15-second timer.
                if (Cadencia != 0.1f)
                {
                    PowerUpArmaIcon.GetComponentInChildren<Text>().text = string.Empty;
                    Misiles = 0;
                    Cadencia = 0.1f;
                    Controlador.instancia.ConDisparo = true;
                    PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                    PowerUpArmaIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoRafaga;
                    StartCoroutine(QuitarCadencia());
                    Controlador.instancia.AgregarPuntos(5);
                    Trofeos.trofeo.MostrarTrofeoOtros(3);
                }
            }

            if (other.CompareTag("PowerDestructor"))
            {
                Controlador.instancia.ConDestructor = true;
                // Removes any rotor already tied to this ship, so each player keeps at most one.
                foreach (GameObject Destructor in GameObject.FindGameObjectsWithTag("Demoledor"))
                {
                    if (Destructor.GetComponent<DemoledorRotor>().Player == transform)
                    {
                        Destroy(Destructor);
                    }
                }
                // The Player field is set on the template before Instantiate, so the new rotor
                // copy starts bound to this ship.
                Demoledor.GetComponent<DemoledorRotor>().Player = transform;
                Instantiate(Demoledor, transform.localPosition, Quaternion.identity);
                Controlador.instancia.AgregarPuntos(5);
                Trofeos.trofeo.MostrarTrofeoOtros(4);
            }

        }
    }


    /// <summary>
    /// Reopens the fire gate after the current Cadencia.
    /// </summary>
    IEnumerator PuedeDisparar()
    {
        yield return new WaitForSeconds(Cadencia);
        Disparar = true;
    }

    /// <summary>
    /// Shield timer: 30 ticks of 0.5 seconds (15 seconds), each lowering the icon by 0.03, ending
    /// early on ForzarPerderEscudo. Then the collider goes off, the bubble shrinks from scale 1.5
    /// in steps of 0.05 every 0.01 seconds, and the flags are reset.
    /// </summary>
    IEnumerator QuitarEscudo()
    {
        Image ImagenFill = PowerUpEscudoIcon.transform.GetChild(0).GetComponent<Image>();
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.5f);
            if (ForzarPerderEscudo)
            {
                ImagenFill.fillAmount = 0f;
                PowerUpEscudoIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoNormal;
                break;
            }

            ImagenFill.fillAmount -= 0.03f;
        }

        GetComponent<SphereCollider>().enabled = false;

        for (float i = 1.5f; i > 0.15f; i -= 0.05f)
        {
            transform.GetChild(2).GetChild(1).localScale = new Vector3(i, i, i);
            yield return new WaitForSeconds(0.01f);
        }

        transform.GetChild(2).gameObject.SetActive(false);
        Escudo = false;
        Controlador.instancia.ConEscudo = false;
        // Cleared so the next shield is not cut short.
        ForzarPerderEscudo = false;

        ImagenFill.fillAmount = 0;
        PowerUpEscudoIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoNormal;
    }

    /// <summary>
    /// Rapid-fire timer: 30 ticks of 0.5 seconds, draining the icon by 0.03 per tick. It stops
    /// early if a missile pickup arrived, and it restores the 0.3 rate and clears the icon only if
    /// no missiles are held.
    /// </summary>
    IEnumerator QuitarCadencia()
    {

        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.5f);
            if (Misiles > 0)
            {
                Controlador.instancia.ConDisparo = false;
                break;
            }
            PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount -= 0.03f;
        }

        if (Misiles == 0)
        {
            Cadencia = 0.3f;

            PowerUpArmaIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
            PowerUpArmaIcon.transform.GetChild(1).GetComponent<Image>().sprite = IconoNormal;
        }
        Controlador.instancia.ConDisparo = false;
    }
}
