using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Musica : MonoBehaviour {
	public static Musica musica;
	private bool Principal = true;	// Si está sonando la música princial
	private bool delBoss = true;	// Si está sonando la música del boss
	public bool MusicaON = true;
	private AudioSource miAudio1;
	public AudioClip[] musicaPrincipal;
	public AudioClip musicaGameOver;
	public AudioClip musicaBoss;
	public AudioClip musicaFinal;
	public AudioClip musicaFinalContra;

	public void Awake () {
		if (musica == null) 
			musica = this;
		else if (musica != this) 
			Destroy(gameObject);
		
		miAudio1 = GetComponent<AudioSource>();
	}
	
	public void Start () {
		// Any stored value other than 1 turns music off.
		MusicaON = PlayerPrefs.GetInt("MusicaOn", 1) == 1 ? true : false;
		MusicaPrincipal();
	}
	
	// Reanudamos la música si al estar en game over se le ha dado a otra vez jugar
	public void LateUpdate () {
		if (MusicaON == true) {
			// While paused, isPlaying is false, so without this check a paused track would be
			// replaced.
			if (Controlador.instancia.Pausa == false) {
				if (Principal) {
					if (miAudio1.isPlaying == false)
						MusicaPrincipal();
				} else {
					if (delBoss) {
						if (miAudio1.isPlaying == false)
							MusicaBoss();
					}
				}
			}
		}
	}

	public void MusicaPrincipal () {
		Principal = true;
		delBoss = false;

		if (MusicaON == true)  {	
			// The stored index must be below musicaPrincipal.Length; it is written back already
			// advanced so the next call plays the following track.
			int Musica = PlayerPrefs.GetInt("Musica", 0);

			miAudio1.clip = musicaPrincipal[Musica];

			miAudio1.loop = false;
			miAudio1.volume = 0.2f;	
		
			miAudio1.Play();

			Musica = Musica + 1;
			// With 3 tracks, index 2 advances to 3 and wraps to 0.
			if (Musica == musicaPrincipal.Length)
				Musica = 0;

			PlayerPrefs.SetInt("Musica", Musica);
			PlayerPrefs.Save();
		}
	}

	public void MusicaGameOver () {
		Principal = false;
		delBoss = false;

		miAudio1.clip = musicaGameOver;

		miAudio1.loop = false;
		miAudio1.volume = 0.2f;

		miAudio1.Play();
	}
	
	public void MusicaBoss () {
		Principal = false;
		delBoss = true;

		if (MusicaON == true)  {
			miAudio1.clip = musicaBoss;

			// Only the boss track loops, so LateUpdate rarely needs to restart it.
			miAudio1.loop = true;
			miAudio1.volume = 0.2f;

			miAudio1.Play();
		}
	}

	public void MusicaFinal () {
		Principal = false;
		delBoss = false;

		miAudio1.clip = musicaFinal;

		miAudio1.loop = false;
		miAudio1.volume = 0.2f;

		miAudio1.Play();
	}

	// La música final lo suyo es que se vaya escuchando despacio
	public void MusicaFinalContra () {
		Principal = false;
		delBoss = false;

		miAudio1.clip = musicaFinalContra;

		miAudio1.loop = false;
		miAudio1.volume = 0.1f;

		miAudio1.Play();

		StartCoroutine(SubirVolumenPocoAPoco());
	}

	// En caso de poner pausa, pausamos la música, si se reanuda el juego se sigue
	public void Pausa () {
		// Toggles: a playing clip is paused, otherwise playback resumes.
		if (MusicaON == true)  {
			if (miAudio1.isPlaying) 
				miAudio1.Pause();
			else
				miAudio1.Play();	
		}
	}

	// Ya haya empezado la partida o no en la siguiente escena tenemos que parar la música
	public void Stop () {
		if (miAudio1 != null) {
			miAudio1.Stop();
			miAudio1.clip = null;
		}
	}
	
	IEnumerator SubirVolumenPocoAPoco() {
		if (MusicaON == true)  {
			// After 11 seconds, volume rises by 0.005 per frame from 0.1 to about 0.3, roughly 40
			// frames.
			yield return new WaitForSeconds(11f);

			while (miAudio1.volume < 0.3f) {
				miAudio1.volume = miAudio1.volume + 0.005f;
			    yield return null;
			}
		}
	}
}
