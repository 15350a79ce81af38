using UnityEngine;

/// <summary>
/// Mine drifting toward -z. Shots push it away, plasma destroys it, and touching the player makes
/// it explode.
/// </summary>
public class MinasInteligentes : MonoBehaviour
{
    private Rigidbody rb;
	float Velocidad;
	public GameObject FXHit, FXExplosion;
	AudioSource miAudio1;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
		miAudio1 = GetComponent<AudioSource>();
    }
  
    void Start()
    {
		// Speed is 1 to 2 units per second along -z, with a random spin.
		Velocidad = Random.Range(1f, 2f);
		// añade un giro aleatorio
		rb.angularVelocity = Random.insideUnitSphere * 10;
		// lanzamos el misil hacia adelante
		rb.velocity = new Vector3(0.0f, 0.0f, -1) * Velocidad;
    }

	public void LateUpdate()
    {
    	// Mines are removed once past local z -6.
    	if (transform.localPosition.z < -6)
        {
        	Destroy(gameObject);
        }
    }

	public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
			SonidosEnemigos.instancia.SonidoExplosion();
			Camara.instancia.shakeDuracion = 0.4f;
			//Crear la explosion en FX
			Instantiate(FXExplosion, transform.position, Quaternion.identity);
			//Habilitar el fondo para q no se mueva
			MoverFondo.instancia.ResetearPosicion();
			Destroy(gameObject);
        }
		if (other.CompareTag("Disparo") || other.CompareTag("Misil"))
        {
			miAudio1.Play();//Sonido rebote de mina
			Destroy(other.gameObject);
			// The hit effect is parented to the mine so it follows it.
			Instantiate(FXHit, transform);
			// Each ordinary shot or missile sets the speed to 10 and awards 50 points without
			// destroying the mine, so repeated hits keep scoring.
			rb.velocity = new Vector3(0.0f, 0.0f, -1) * 10;
			Controlador.instancia.AgregarPuntos(50);
        }
		if (other.CompareTag("Plasma"))
        {
			SonidosEnemigos.instancia.SonidoExplosion();
			Destroy(other.gameObject);
			//Crear la explosion en FX
			Instantiate(FXExplosion, transform.position, Quaternion.identity);
			Controlador.instancia.AgregarPuntos(50);
			Destroy(gameObject);
        }
    }
}
