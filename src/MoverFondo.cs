using UnityEngine;

public class MoverFondo : MonoBehaviour {
	public static MoverFondo instancia;
	public Material Fondo2; // Material del fondo 2
	public float VelocidadFondo = 0.008f;
	private Renderer miTextura;
	private float OffSetY;
	private Quaternion gyroOffset; // Guardamos la posición inicial del giroscopio

	public void Awake () {
		if (instancia == null) 
			instancia = this;
		else if (instancia != this) 
			Destroy(gameObject);
		
		miTextura = GetComponent<Renderer>();
	}
	
	// Use this for initialization
	void Start () {
		// Tilt is measured relative to this starting attitude, so whatever pose the device is held
		// in at start counts as centred.
		gyroOffset = Input.gyro.attitude;

		if (Fondo2 != null && PlayerPrefs.GetInt("Dificultad", 1) == 2) {
			miTextura.material = Fondo2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Primero sacamos la parte entera de la suma para que cuando pase de 1 se
		// reinicie a 0
		OffSetY = Mathf.Repeat((OffSetY + Mathf.Repeat(Time.deltaTime * VelocidadFondo, 1)), 1);
		miTextura.material.mainTextureOffset = new Vector2(0, OffSetY);
	}
	
	// Función para resetear la posición del fondo
	public void ResetearPosicion () {
		gyroOffset = Input.gyro.attitude;
		transform.localPosition = new Vector3(0, -1, 0);
	}

	// Movemos el fondo dependiendo de la posición del dispositivo
	public void FixedUpdate () {
		// Multiplying by the inverse of the stored attitude gives the rotation since the last
		// reset, so holding still yields identity and position (0,-1,0).
		Quaternion differenceQuaternion = Input.gyro.attitude * Quaternion.Inverse(gyroOffset);

		// A quaternion component of 0.1 moves the background 0.5 units, so beyond 0.2 the clamps
		// below take over.
		transform.localPosition = new Vector3(differenceQuaternion.y * 5, -1, differenceQuaternion.x * -5);

		// X and Z are kept within [-1,1] and Y is always reset to -1.
		if (transform.localPosition.x < -1)
			transform.localPosition = new Vector3(-1, -1, transform.localPosition.z);
		else 
			if (transform.localPosition.x > 1)
				transform.localPosition = new Vector3(1, -1, transform.localPosition.z);
		
		if (transform.localPosition.z > 1)
			transform.localPosition = new Vector3(transform.localPosition.x, -1, 1);
		else
			if (transform.localPosition.z < -1)
				transform.localPosition = new Vector3(transform.localPosition.x, -1, -1);
	}
}
