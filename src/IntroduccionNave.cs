/*
 * Controls the ship in the intro. While SePuedeMover is false, FixedUpdate glides it to (0,1,-1).
 * Once it is true, stick input drives the rigidbody with smoothing, banking and a clamped play
 * area. While SePuedeDisparar is true, the shoulder buttons spawn Disparo at Arma and count shots
 * in DisparosRealizados, which Introduccion reads.
 */
using System.Collections;
using UnityEngine;

public class IntroduccionNave : MonoBehaviour {
	Rigidbody rb;
	AudioSource miAudio1;
	public Transform Arma;
	public GameObject Disparo;
	public bool SePuedeMover;
	public bool SePuedeDisparar;
	public int DisparosRealizados;
	public AudioClip sonidoDisparo;
	float MovimientoH,MovimientoV,Velocidad=8;
	bool Disparar=true;
	
	// first methods that are loaded in an object
	public void Awake () {
		rb=GetComponent<Rigidbody>();
		miAudio1=GetComponent<AudioSource>();
	}
	
	// this method starts in the first frame	
	void Start () {
		
	}
	
	public void Update (){
		// Each shot clears Disparar and PuedeDisparar restores it after 0.3 s, so holding a button
		// fires once every 0.3 s.
		if(SePuedeDisparar && Disparar){
			if (Input.GetKey(KeyCode.Joystick1Button4) || Input.GetKey(KeyCode.Joystick1Button5)){
				Disparar=false;
				
				miAudio1.volume=0.2f;
				miAudio1.clip=sonidoDisparo;
				miAudio1.Play();
				Instantiate(Disparo,Arma.position,Quaternion.identity);
				DisparosRealizados++;
				StartCoroutine(PuedeDisparar());
			}
		}
	}
	
	IEnumerator PuedeDisparar(){
		yield return new WaitForSeconds(0.3f);
		Disparar=true;
	}
	
	void FixedUpdate () {
		if(!SePuedeMover){
			float step=Velocidad*Time.deltaTime;
			transform.position=Vector3.MoveTowards(transform.position,new Vector3(0,1,-1),step);
		}else{
			// Left and right stick values are summed and approached at 3 units per second; the sum
			// can reach 2, giving speeds up to 16.
			MovimientoH = Mathf.MoveTowards(MovimientoH,Input.GetAxis("leftstick1horizontal")+Input.GetAxis("rightstick1horizontal"),Time.deltaTime * 3f); 
			MovimientoV = Mathf.MoveTowards(MovimientoV,Input.GetAxis("leftstick1vertical")+Input.GetAxis("rightstick1vertical"),Time.deltaTime * 3f);

			rb.velocity=new Vector3(MovimientoH*Velocidad,rb.velocity.y,MovimientoV*-Velocidad);
			// The roll angle tracks sideways speed: with velocity.x of 8 it is -90-(8*-3) = -66
			// degrees.
			rb.rotation=Quaternion.Euler(-90-(rb.velocity.x*-3),90,90);
			// Keeps the ship within x -4.5 to 4.5 and z -1.5 to 1.5.
			rb.position=new Vector3(Mathf.Clamp(rb.position.x,-4.5f,4.5f),rb.position.y,Mathf.Clamp(rb.position.z,-1.5f,1.5f));
		}	
	}
}
