/*
 * Shows achievement popups, for score milestones through MostrarTrofeoXPuntos and for other events
 * through MostrarTrofeoOtros, each of which starts a coroutine. A coroutine waits while Mostrando
 * is true, so popups play one at a time. It then checks which trophies apply, sets the icon,
 * message and sound, raises the animator's Show flag and stores each trophy under a T-numbered
 * PlayerPrefs key. After half a second it requests a screenshot, and 1.5 seconds later it hides
 * the popup and clears Mostrando. Start loads the earned flags into TrofeosYa, and every later
 * check reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System;
using Sony.Vita;


public class Trofeos : MonoBehaviour {

	// Usamos el concepto de Singleton.

	// Declaramos una variable estática para la instancia de la clase 
	public static Trofeos trofeo;
	
	/// <summary>
	/// Index 0 is the icon for all score trophies; indices 1 to 6 belong to event Ids 0 to 5.
	/// </summary>
	public Sprite[] Imagenes;

	private Animator anim;
	
	/// <summary>
	/// True while a popup is on screen; both coroutines poll it, so a second request waits instead
	/// of replacing the current popup.
	/// </summary>
	public bool Mostrando;

	private AudioSource miAudio1;
	
	private bool Español;
	
	public bool HacerScreenShots = true;
	
	/// <summary>
	/// Slots 0 to 6 are the score thresholds from 5000 to 100000 and slots 7 to 11 are event Ids 0
	/// to 4; Id 5 has no slot and shows every time.
	/// </summary>
	private bool[] TrofeosYa = new bool[12];

	// Comprobar que la variable trofeo esté vacía.
	// Y si lo está, que guarde la instancia de este script.
	// Sino la ha destruido porque sólo tiene que quedar una
	// y no sea regrabada.
	public void Awake () {
		// The first instance becomes trofeo, and any later one destroys its own GameObject, so the
		// static field keeps pointing at the first.
		if (trofeo == null) {
			trofeo = this;			
		}else if (trofeo != this) {
			// Destruimos la instancia
			Destroy(gameObject);
		}
		anim = GetComponent<Animator>();
		
		miAudio1 = GetComponent<AudioSource>();

	}

	public void Start() {
		
		// Screenshots default to on when the ScreenShots key has never been saved.
		HacerScreenShots = (PlayerPrefs.GetInt("ScreenShots", 1) == 1)? true : false;
		
		// idioma
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			Español = true;
			// The second Text in the hierarchy holds the heading; the first holds the per-trophy
			// message written later.
			GetComponentsInChildren<Text>()[1].text = "¡Has ganado un trofeo!";
		}
		
		// Activar Trofeos ya conseguidos.

		if (!Controlador.instancia.ModoSurviver) {
		
			// Outside ModoSurviver the score trophies load their saved state. In that mode they
			// all start false, so each score popup can show again every session, and its key is
			// written again.
			TrofeosYa[0] = (PlayerPrefs.GetInt("T0", 0) == 1)? true : false;
			TrofeosYa[1] = (PlayerPrefs.GetInt("T1", 0) == 1)? true : false;
			TrofeosYa[2] = (PlayerPrefs.GetInt("T2", 0) == 1)? true : false;
			TrofeosYa[3] = (PlayerPrefs.GetInt("T3", 0) == 1)? true : false;
			TrofeosYa[4] = (PlayerPrefs.GetInt("T4", 0) == 1)? true : false;
			TrofeosYa[5] = (PlayerPrefs.GetInt("T5", 0) == 1)? true : false;
			TrofeosYa[6] = (PlayerPrefs.GetInt("T6", 0) == 1)? true : false;
		
		}else {
		
			TrofeosYa[0] = false;
			TrofeosYa[1] = false;
			TrofeosYa[2] = false;
			TrofeosYa[3] = false;
			TrofeosYa[4] = false;
			TrofeosYa[5] = false;
			TrofeosYa[6] = false;
		
		}
		
		// Event trophies 7 to 11 always load their saved state, whatever the mode.
		TrofeosYa[7] = (PlayerPrefs.GetInt("T7", 0) == 1)? true : false;
		TrofeosYa[8] = (PlayerPrefs.GetInt("T8", 0) == 1)? true : false;
		TrofeosYa[9] = (PlayerPrefs.GetInt("T9", 0) == 1)? true : false;
		TrofeosYa[10] = (PlayerPrefs.GetInt("T10", 0) == 1)? true : false;
		TrofeosYa[11] = (PlayerPrefs.GetInt("T11", 0) == 1)? true : false;
	
	}
	
	public void MostrarTrofeoXPuntos(int Puntos){
	
		// Each call starts its own coroutine, so several calls can queue behind Mostrando.
		StartCoroutine(ActivarTrofeosXPuntos(Puntos));
	}

	public void MostrarTrofeoOtros(byte Id){
	
		StartCoroutine(ActivarTrofeosOtros(Id));
	}

	IEnumerator ActivarTrofeosXPuntos(int Puntos){
		
		// A waiter that then shows a popup sets the flag before its next yield, so the other
		// waiters keep waiting.
		while (Mostrando) {
			
			yield return null;
		
		}
		
		// Trofeo 0
		if (!TrofeosYa[0] && Puntos >= 5000 ) {
			
			// These checks are separate ifs, not else-ifs, so one call can grant several trophies.
			// With 25000 points and none earned, trophies 0, 1 and 2 are all stored, and the text
			// left on screen is the 20'000 one.
			Mostrando = true;
			
			miAudio1.Play ();

			// Child 2 holds the icon image; every score trophy uses Imagenes[0].
			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 5'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 5'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			// The flag is set and saved at once, so this milestone does not show again this
			// session or, outside ModoSurviver, in later sessions.
			TrofeosYa[0]=true;
			
			PlayerPrefs.SetInt("T0", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 1
		if (!TrofeosYa[1] && Puntos >= 10000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 10'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 10'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[1]=true;
			
			PlayerPrefs.SetInt("T1", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 2
		if (!TrofeosYa[2] && Puntos >= 20000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 20'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 20'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[2]=true;
			
			PlayerPrefs.SetInt("T2", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 3
		if (!TrofeosYa[3] && Puntos >= 30000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 30'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 30'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[3]=true;
			
			PlayerPrefs.SetInt("T3", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 4
		if (!TrofeosYa[4] && Puntos >= 40000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 40'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 40'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[4]=true;
			
			PlayerPrefs.SetInt("T4", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 5
		if (!TrofeosYa[5] && Puntos >= 50000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 50'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 50'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[5]=true;
			
			PlayerPrefs.SetInt("T5", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 6
		if (!TrofeosYa[6] && Puntos >= 100000 ) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [0];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Nuevo Record: 100'000 pts !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "New Score: 100'000 pts !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[6]=true;
			
			PlayerPrefs.SetInt("T6", 1);
			PlayerPrefs.Save();
		}
		
		// Mostrando can only be true here if this run granted something, because the wait loop
		// exits only when it is false.
		if (Mostrando) {

			// The popup gets half a second to appear before the screenshot and then stays 1.5
			// seconds more; Show false hides it, and clearing Mostrando releases the next waiter.
			yield return new WaitForSeconds(0.5f);
			
			TomarCaptura();

			yield return new WaitForSeconds(1.5f);
		
			anim.SetBool("Show", false);

			Mostrando = false;

		}

	}

	IEnumerator ActivarTrofeosOtros(byte Id){
	
		while (Mostrando) {
			
			yield return null;
		
		}
			
		// Trofeo 7
		if (!TrofeosYa[7] && Id == 0) {
			
			// Ids 0 to 4 map to trophies 7 to 11 and to icons Imagenes[1] to [5]; an Id outside 0
			// to 5 grants nothing, and the call ends without waiting.
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [1];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "2da oportunidad, vívela !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "2nd chance, Live it !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[7]=true;
			
			PlayerPrefs.SetInt("T7", 1);
			PlayerPrefs.Save();
		}
		
		if (!TrofeosYa[8] && Id == 1) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [2];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Con este escudo soy Invencible !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "With this shield I'm Invincible !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[8]=true;
			
			PlayerPrefs.SetInt("T8", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 9
		if (!TrofeosYa[9] && Id == 2) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [3];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Misiles Dirigidos, corran por sus vidas !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "Homing Missiles, run for your life !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[9]=true;
			
			PlayerPrefs.SetInt("T9", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 10
		if (!TrofeosYa[10] && Id == 3) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [4];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Puedo sentir el Podeeerrr !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "I can feel the Poweeerrr !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[10]=true;
			
			PlayerPrefs.SetInt("T10", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 11
		if (!TrofeosYa[11] && Id == 4) {
			
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [5];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Sí, este es un Poder Demoledor !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "Yeah, this is a Demolisher Power !!!";
			}
			
			anim.SetBool("Show", true);
			
			TrofeosYa[11]=true;
			
			PlayerPrefs.SetInt("T11", 1);
			PlayerPrefs.Save();
		}
		
		// Trofeo 12
		if (Id == 5) {
			
			// Id 5 has no stored flag, so its popup plays every time it is requested.
			Mostrando = true;
			
			miAudio1.Play ();

			transform.GetChild (2).GetComponent<Image> ().sprite = Imagenes [6];
			
			if (Español) {
				this.GetComponentInChildren<Text>().text= "Gran Victoria ''Brain Splitter'' !!!";
			}else {
				this.GetComponentInChildren<Text>().text= "Great ''Brain Splitter'' Victory !!!";
			}
			
			anim.SetBool("Show", true);

		}
		
		if (Mostrando) {

			yield return new WaitForSeconds(0.5f);
			
			TomarCaptura();

			yield return new WaitForSeconds(1.5f);
		
			anim.SetBool("Show", false);

			Mostrando = false;

		}

	}

	/// <summary>
	/// Requests a screenshot named with the current time as yyyy-MM-dd-HH-mm-ss plus fixed title
	/// and author strings, but only when enabled and when ScreenShots reports it is not busy.
	/// </summary>
	void TomarCaptura(){
	
		// Any exception is swallowed, so the calling coroutine still hides the popup and clears
		// Mostrando.
		try {
			if ( HacerScreenShots && !ScreenShots.IsBusy() ) {
			
				ScreenShots.SetParams(System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"), "Brain Splitter", "Belteza");
				ScreenShots.TakeScreenShot ();
			
			}
		}catch{
			// NOP
		}
	
	}

}
