/*
 * Camera singleton that shakes for shakeDuracion seconds and can be recentred. In photo mode the
 * first gamepad's sticks move it inside a clamped volume, and its buttons toggle the photo-mode UI
 * and take screenshots. Start turns off the intro Animator when a wave is already under way or in
 * survival mode, which also tells the controller to start movements.
 */
using UnityEngine;

using Sony.Vita;
using System;

public class Camara : MonoBehaviour
{

    public static Camara instancia;

    public float shakeDuracion = 0f;

    Vector3 PosOriginal;
    float shakeCantidad = 0.2f;
    float decreaseFactor = 1f;
    public bool ModoFoto = false;

    /// <summary>
    /// Keeps the first instance. PosOriginal is the rest position that the shake offsets around and
    /// that the camera returns to.
    /// </summary>
    public void Awake()
    {
        if (instancia == null)
        {
            instancia = this;
        }
        else if (instancia != this)
        {
            Destroy(gameObject);
        }

        PosOriginal = transform.localPosition;
    }

    public void Start()
    {
        if (Controlador.instancia.Oleada > 0 || Controlador.instancia.ModoSurviver)
        {            
            DesabilitaAnimator();
        }
    }

    public void DesabilitaAnimator()
    {
        GetComponent<Animator>().enabled = false;
        Controlador.instancia.IniciarMovimientos = true;
    }

    void Update()
    {
        // While time remains, the camera jumps each frame to a random point within 0.2 units of
        // its rest position. shakeDuracion counts down by scaled Time.deltaTime, so 0.4 lasts 0.4
        // scaled seconds.
        if (shakeDuracion > 0)
        {
            transform.localPosition = PosOriginal + UnityEngine.Random.insideUnitSphere * shakeCantidad;

            shakeDuracion -= Time.deltaTime * decreaseFactor;
        }
        else if (!Controlador.instancia.Pausa)
        {
            shakeDuracion = 0f;
            transform.localPosition = PosOriginal;
        }

        if (ModoFoto)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + Input.GetAxis("leftstick1horizontal")/10, transform.localPosition.y + Input.GetAxis("rightstick1vertical")/10, transform.localPosition.z - Input.GetAxis("leftstick1vertical")/10);

            // The horizontal limit widens as the camera drops: x is held to ±1 at y = 10 and to
            // about ±8.85 at y = 2.15.
            if (transform.localPosition.x < -1-(10-transform.localPosition.y))
            {
                transform.localPosition = new Vector3(-1 - (10 - transform.localPosition.y), transform.localPosition.y, transform.localPosition.z);
            }else if (transform.localPosition.x > 1 + (10 - transform.localPosition.y))
            {
                transform.localPosition = new Vector3(1 + (10 - transform.localPosition.y), transform.localPosition.y, transform.localPosition.z);
            }

            if (transform.localPosition.y < 2.15f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 2.15f, transform.localPosition.z);
            }else if(transform.localPosition.y > 10)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 10f, transform.localPosition.z);
            }

            if (transform.localPosition.z > 10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 10f);
            }else if (transform.localPosition.z < -10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -10f);
            }

            if (Input.GetKeyDown(KeyCode.Joystick1Button3))
            {
                Controlador.instancia.ModoFotoUI.SetActive(!Controlador.instancia.ModoFotoUI.activeInHierarchy);
            }

            if (Input.GetKeyDown(KeyCode.Joystick1Button2))
            {

                try
                {
                    // A capture is skipped while one is in progress, and any exception from the
                    // screenshot call is swallowed so photo mode keeps running.
                    if (!ScreenShots.IsBusy())
                    {
                        ScreenShots.SetParams(DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"), "Brain Splitter", "Belteza");
                        ScreenShots.TakeScreenShot();
                    }
                }
                catch { }
            }
        }
    }

		public void CentrarCamara()
    {
        transform.localPosition = PosOriginal;
    }
}
