/*
 * Plays sound effects and voice lines on three AudioSources taken from this object: the first for
 * damage cries, the second for shot, wave-clear and game-over sounds, and the third for the Glados
 * voice lines. Voice lines meant to play once are tracked in dot-delimited strings of used
 * indices. These are loaded from PlayerPrefs in Start and saved back, so a line heard in an
 * earlier session is replaced by the fallback clip at index 0. Callers reach the instance through
 * the static voz field set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;


public class VocesRadio : MonoBehaviour {

	// Usamos el concepto de Singleton.

	// Declaramos una variable estática para la instancia de la clase 
	public static VocesRadio voz;

	// Texto
	public GameObject txtGuion;

	private AudioSource miAudio1;
	private AudioSource miAudio2;
	private AudioSource miAudio3;

	public AudioClip sonidoDisparoVSDisparo;
	
	public AudioClip[] sonidosDaño;

	public AudioClip[] sonidoWaveClear;

	public AudioClip[] sonidoGameOver;

	public AudioClip[] gladosWaveInicia;
	
	public AudioClip gladosBossFight;
	
	public AudioClip[] gladosGameOver;
	
	public AudioClip gladosCompartirPU;
	
	public AudioClip gladosFinal;
	
	public AudioClip gladosSurvival;

	/// <summary>
	/// Holds tokens such as ".1.10.3."; lookups search for "."+x+".", and the dots stop "1" from
	/// matching inside "10".
	/// </summary>
	private string GladosIniciaUsados = ".";
	
	private string GladosGameOverUsados = ".";

	// Comprobar que la variable voz esté vacía.
	// Y si lo está, que guarde la instancia de este script.
	// Sino la ha destruido porque sólo tiene que quedar una
	// y no sea regrabada.
	public void Awake () {
		if (voz == null) {
			voz = this;			
		}else if (voz != this) {
			// Destruimos la instancia
			Destroy(gameObject);
		}
		
		// At least three AudioSource components are needed, and their order on the object decides
		// which one is miAudio1, 2 and 3.
		miAudio1 = GetComponents<AudioSource>()[0];
		miAudio2 = GetComponents<AudioSource>()[1];
		miAudio3 = GetComponents<AudioSource>()[2];

	}
	
	public void Start () {

		GladosIniciaUsados = PlayerPrefs.GetString ("GladosIniciaUsados", ".");
		
		GladosGameOverUsados = PlayerPrefs.GetString ("GladosGameOverUsados", ".");
		
	}

	public void SonidoDisparoVSDisparo(){
	
		if (!Controlador.instancia.GameOver) {
	
			miAudio2.clip = sonidoDisparoVSDisparo;
			miAudio2.Play ();
			
		}
	}
	
	public void SonidoDaño(){
	
		// Skipped while a damage cry is playing, so cries never overlap. Range(0,10) gives 0 to 9,
		// and only indices below the clip count play: with 4 clips, 6 rolls in 10 are silent.
		if (!miAudio1.isPlaying && !Controlador.instancia.GameOver) {
	
			int x = UnityEngine.Random.Range (0, 10);
		
			if (x < sonidosDaño.Length) {
			
				miAudio1.clip = sonidosDaño [x];
				miAudio1.Play ();
			}
		}
	}
	
	public void SonidoWaveClear(){
	
		// Picks evenly among all wave-clear clips; the array must not be empty.
		miAudio2.clip = sonidoWaveClear [UnityEngine.Random.Range (0, sonidoWaveClear.Length)];
		miAudio2.PlayDelayed (0.3f);
		
	}

	public void SonidoGameOver(){
	
		miAudio2.clip = sonidoGameOver [UnityEngine.Random.Range (0, sonidoGameOver.Length)];
		miAudio2.PlayDelayed (0.3f);
		
	}
	
	public void GladosWaveInicia(){

		// x is drawn from 2 to 19 before the wave checks and is used only in the random branch.
		int x = UnityEngine.Random.Range (2, 20);

		// Gran Pepino del Mal
		if (Controlador.instancia.Oleada == 30) {
		
			// Wave 30 uses token 0; once that token is used, the wave plays no line at all.
			if (GladosIniciaUsados.IndexOf(".0.") < 0) {
			
				miAudio3.clip = gladosBossFight;
				miAudio3.PlayDelayed (5.5f);
				GladosIniciaUsados += "0.";
			}
		
		}else if (Controlador.instancia.Oleada == 1) {
		
			if (GladosIniciaUsados.IndexOf(".1.") < 0) {
			
				// Only the Spanish text is set here; other languages keep whatever txtGuion
				// already shows.
				if (Application.systemLanguage == SystemLanguage.Spanish) {
					txtGuion.GetComponent<Text>().text = "Como puedes ver, la sorpresa es que tienes que jugar con tu cerebro dividido en dos, buena suerte";
				}
				txtGuion.GetComponent<Animator>().SetBool("Show", true);
			
				miAudio3.clip = gladosWaveInicia[1];
				miAudio3.Play();
				GladosIniciaUsados += "1.";
				
				StartCoroutine(OcultarTexto());
				
			}else {
			
				miAudio3.clip = gladosWaveInicia[0];
				miAudio3.Play();
			
			}
		
		}else if (Controlador.instancia.Oleada == 9 
			|| Controlador.instancia.Oleada == 19 
			|| Controlador.instancia.Oleada == 29 
			|| Controlador.instancia.Oleada == 39 
			|| Controlador.instancia.Oleada == 49) {
		
			// Waves 9, 19, 29, 39 and 49 share token 10, so the delayed clip 10 plays at most once
			// across all of them.
			if (GladosIniciaUsados.IndexOf(".10.") < 0) {
			
				GladosIniciaUsados += "10.";
				miAudio3.clip = gladosWaveInicia[10];
				miAudio3.PlayDelayed (10f);

			}else {
			
				miAudio3.clip = gladosWaveInicia[0];
				miAudio3.Play();
			
			}
				
		}else if (x < gladosWaveInicia.Length-1 && x != 10) {
		
			// Reached only when x < Length-1, so the last clip is never picked at random. Each
			// index plays once across sessions, then 0 plays; 10 is kept for the wave-9 line.
			if (GladosIniciaUsados.IndexOf("."+x+".") < 0) {
			
				miAudio3.clip = gladosWaveInicia[x];
				miAudio3.Play();
				GladosIniciaUsados += x.ToString()+".";
			
			}else {
			
				miAudio3.clip = gladosWaveInicia[0];
				miAudio3.Play();
			
			}
		
		}else {
		
			miAudio3.clip = gladosWaveInicia[0];
			miAudio3.Play();
		}
				
		// Saved on every call, even when no new token was added.
		PlayerPrefs.SetString ("GladosIniciaUsados", GladosIniciaUsados);
		PlayerPrefs.Save ();
		
	}
	
	IEnumerator OcultarTexto(){
		
		// Waits one frame, then polls each frame until the voice stops before hiding the caption.
		yield return null;
		
		while (miAudio3.isPlaying) {
		
			yield return null;
			
		}
		
		txtGuion.GetComponent<Animator>().SetBool("Show", false);
		
	}

	public void GladosGameOver(){
	
		// Range(1,15) yields 1 to 14, and index 0 is the fallback: with 6 clips, any roll of 6 or
		// more plays clip 0.
		int x = UnityEngine.Random.Range (1, 15);

		if (x < gladosGameOver.Length ) {
			
			if (GladosGameOverUsados.IndexOf("."+x+".") < 0) {
			
				miAudio3.clip = gladosGameOver[x];
				miAudio3.Play();
				GladosGameOverUsados += x.ToString()+".";
				
				PlayerPrefs.SetString ("GladosGameOverUsados", GladosGameOverUsados);
				PlayerPrefs.Save ();
		
			}else {
				miAudio3.clip = gladosGameOver[0];
				miAudio3.Play();
			}
	
		}else {
			miAudio3.clip = gladosGameOver[0];
			miAudio3.Play();
		}
	
	}
	
	public void GladosCompartirPowerUp(){
		
		// The power-up sharing hint plays only while PowerHelp is 0, and PowerHelp is saved as 1
		// right after.
		if ( PlayerPrefs.GetInt("PowerHelp", 0) == 0 ) {
		
			miAudio3.clip = gladosCompartirPU;
			miAudio3.PlayDelayed(0.5f);
			
			PlayerPrefs.SetInt("PowerHelp", 1);
			PlayerPrefs.Save();
		}
	}
	
	public void GladosFinal(){
		miAudio3.clip = gladosFinal;
		miAudio3.Play();
	}
	
	public void GladosSurvivalMode(){
		miAudio3.clip = gladosSurvival;
		miAudio3.Play();
	}

}
