/*
 * Runs the game's wave loop and match flow. It first loads saved campaign progress or starts a
 * survival run; then IniciarOleada raises the wave number, shows banners, sets per-wave spawn
 * counts and starts spawner coroutines that loop until GameOver. Update watches
 * EnemigosXOleadaQuedan, and when it reaches zero on a started wave it stops every coroutine,
 * saves campaign progress and starts the next wave; it also handles pause, tip cycling, the
 * continue after the ending and a one-time game-over trigger. Callers reach it through the static
 * instancia to report life (VidaControl), score (AgregarPuntos) and the boss's defeat
 * (MostrarFinal), which flows through MostrarFinalRetrasado back into Update via
 * ContinuarDespuesFinal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class Controlador : MonoBehaviour {

	/// <summary>
	/// Singleton set in Awake; a second Controlador destroys its own GameObject so this reference
	/// stays on the first one.
	/// </summary>
	[HideInInspector]
	public static Controlador instancia;

	public bool IniciarMovimientos = false;

	/// <summary>
	/// Running score; AgregarPuntos changes it, and it is saved at each campaign wave clear and
	/// after the ending.
	/// </summary>
	int Puntos = 0;
	int VecesMuerto = 0;

	/// <summary>
	/// True once the current wave's spawners are running (normal waves) or its mine field is
	/// cleared (mine waves); Update needs it true before a zero remaining count can advance the
	/// wave, and it is never set on the boss wave.
	/// </summary>
	bool OleadaIniciada = false;
	public int Oleada = 0;

	/// <summary>
	/// Caps how many type-1 enemies CrearEnemigo1 may spawn in the current wave; each spawn lowers
	/// it and IniciarOleada resets it per wave.
	/// </summary>
	public int CantidadEnemigosEstaticos = 2;
	int CantidadEnemigosXOleada = 10;
	/// <summary>
	/// Remaining-enemies counter shown on the HUD; this class only resets it per wave or sets it to
	/// 0 after a mine field, and Update starts the next wave when it reads 0.
	/// </summary>
	public int EnemigosXOleadaQuedan = 10;

	public bool GameOver = false;
	bool MostrandoGameOver = false;
	/// <summary>
	/// Total spawns so far this wave across all spawners, compared against CantidadEnemigosXOleada
	/// to stop spawning.
	/// </summary>
	public int EnemigosCreados = 0;

	/// <summary>
	/// Set when the boss falls; while true the pause key is ignored, until the post-ending continue
	/// clears it.
	/// </summary>
	bool Ganaste = false;
	/// <summary>
	/// Raised at the end of MostrarFinalRetrasado and consumed by Update to start the first wave
	/// after the boss.
	/// </summary>
	bool ContinuarDespuesFinal = false;

	public int Dificultad = 1; // 1 = normal, 2 = facil
	public bool SePuedePausar = true;

	/// <summary>
	/// Mirrors Time.timeScale being 0 from the pause menu; MostrarTiempo and the tip keys read it.
	/// </summary>
	[HideInInspector]
	public bool Pausa = false;


	public GameObject GameHUD;
	public GameObject txtMensajes;
	public Text txtOleada;
	public Text txtPuntos;
	public GameObject VidaBoss;
	public GameObject txtFinalContra;
	public Text txtGuion;

	/// <summary>
	/// Index 23 holds the pause-screen key hint; entries 0 to 22 are the tips cycled with L and R.
	/// </summary>
	string[] ListaDeTips = new string[24];
	/// <summary>
	/// Starts on the key-hint entry; being a byte, decrementing past 0 wraps to 255, which Update
	/// catches.
	/// </summary>
	byte IdTip = 23;

	public GameObject ModoFotoUI;
	public Sprite ModoFotoUI_es;

	public GameObject PresentacionEnemigos;
	public Sprite[] FotosEnemigos;

	public GameObject Menu;
	public GameObject BotonRetry;
	public GameObject MenuOpciones;

	public Transform Player1;
	public Transform Player2;

	public GameObject[] Enemigos1;
	public GameObject Enemigo2;
	public GameObject Enemigo3;
	public GameObject Enemigo4;
	public GameObject[] Asteroides;
	public GameObject Minas;
	public GameObject Boss;
	public GameObject R2d2;


	// power up 
	[HideInInspector]
	public bool ConVida = true;
	/// <summary>
	/// Power-up availability flags read outside this class; of these, only ConVida is changed here,
	/// by VidaControl.
	/// </summary>
	[HideInInspector]
	public bool ConEscudo = false;
	[HideInInspector]
	public bool ConDisparo = false;
	[HideInInspector]
	public bool ConMisiles = true;
	[HideInInspector]
	public bool ConDestructor = false;

	[HideInInspector]
	public bool PrimerPowerUp = true;


	// vida player
	[HideInInspector] 
	public bool PowerUpMostrado = false;

	/// <summary>
	/// Last life values reported through VidaControl, compared against 5 * Dificultad to toggle
	/// ConVida.
	/// </summary>
	int VidaPlayer1;
	int VidaPlayer2;


	/// <summary>
	/// Four AudioSources taken in component order in Awake; miAudio3 is shared by the asteroid/mine
	/// alarm loop and the type-3 enemy cue, so each use sets clip and loop before playing.
	/// </summary>
	AudioSource miAudio1;
	AudioSource miAudio2;
	AudioSource miAudio3;
	AudioSource miAudio4;

	public AudioClip sonidoAlarmaAsteroides;
	public AudioClip sonidoNuevoEnemigo3;

	public bool ModoSurviver = false;
	/// <summary>
	/// Survival clock, starting at DateTime's default value so Hour, Minute and Second read as
	/// elapsed time.
	/// </summary>
	DateTime tiempo = new DateTime();



	/// <summary>
	/// Chosen in Awake from the system language and read by Start, so the tip list must be filled
	/// after Awake runs.
	/// </summary>
	bool Español = false;
	public void Awake()
	{
		// Read before the singleton check so every copy has it; Start multiplies starting life by
		// it.
		Dificultad = PlayerPrefs.GetInt("Dificultad",1);

		if (instancia == null)
		{
			instancia = this;
		}
		else if (instancia != this)
		{
			Destroy(gameObject);
		}

		// Needs at least four AudioSource components on this GameObject; fewer makes these indexes
		// throw.
		miAudio1 = GetComponents<AudioSource>()[0];
		miAudio2 = GetComponents<AudioSource>()[1];
		miAudio3 = GetComponents<AudioSource>()[2];
		miAudio4 = GetComponents<AudioSource>()[3];

		// Only Spanish systems relabel the scene UI; otherwise the texts already set in the scene
		// stay.
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			Español = true;
			VidaBoss.transform.GetChild(2).GetComponentInChildren<Text>().text = "Jefe Final";
			txtFinalContra.GetComponentInChildren<Text>().text = "Felicidades !\r\n\r\nHas destruido al vil Halcón\r\nRojo y has salvado al Universo.\r\n\r\nConsidérese un Héreo.";
			Menu.transform.GetChild(1).GetComponentInChildren<Text>().text = "Salir";
			Menu.transform.GetChild(3).GetComponentInChildren<Text>().text = "Modo Foto";
			MenuOpciones.transform.GetChild(0).GetComponentInChildren<Text>().text = "  Opciones";
			MenuOpciones.transform.GetChild(1).GetComponentInChildren<Text>().text = "Cap.P.T";
			MenuOpciones.transform.GetChild(2).GetComponentInChildren<Text>().text = "Música";
			ModoFotoUI.GetComponent<Image>().sprite = ModoFotoUI_es;
		}
	}
	
	public void Start () {
		
		// The "Survive" key chooses the mode: 1 gives survival, any other value or a missing key
		// gives campaign.
		ModoSurviver = PlayerPrefs.GetInt("Survive",0) == 1 ? true : false;
		
		if (!ModoSurviver)
		{
			// Easy mode doubles starting life: Dificultad 1 gives 10, Dificultad 2 gives 20.
			VidaPlayer1 = 10 * Dificultad;
			VidaPlayer2 = 10 * Dificultad;

			// The saved value is the last cleared wave, and IniciarOleada increments before using
			// it, so a save of 8 resumes at wave 9 and a fresh save of 0 starts at wave 1.
			Oleada = PlayerPrefs.GetInt("Oleada"); // leer la oleada guardada
			Puntos = PlayerPrefs.GetInt("Puntos");
			VecesMuerto = PlayerPrefs.GetInt("Muerto");

		} else {
			
			// Survival always starts fresh at wave 0 with 20 life and no score, and does not load
			// VecesMuerto.
			VidaPlayer1 = 20;
			VidaPlayer2 = 20;
			Oleada = 0;
			Puntos = 0;
		}

		// Adding zero still refreshes the score text and runs the trophy check for the loaded
		// score.
		AgregarPuntos(0);
		
		StartCoroutine(IniciarOleada());

		if (Español)
		{
			ListaDeTips[0] = "El Juego salva el progreso de la Campaña automáticamente";
			ListaDeTips[1] = "Puedes pausar el juego en casi todo momento, excepto durante algunas animaciones o cuando se está mostrando alguna información";
			ListaDeTips[2] = "¿Ya probaste el Modo Foto? Pausa el juego y usa la opción, podrás capturar hasta las explosiones";
			ListaDeTips[3] = "Si te molesta la captura de pantalla cada vez que ganas un trofeo, puedes desactivarlo en las Opciones";
			ListaDeTips[4] = "Puedes desactivar la música del juego en las Opciones. Tal vez quieras usar tu propia música con un reproductor externo";
			ListaDeTips[5] = "El modo Survival es infinito y no tiene puntos de salvado. Solo para profesionales";

			ListaDeTips[6] = "Apréndete rápido los colores de los Poderes, es mejor saber que es antes de lanzarte";
			ListaDeTips[7] = "El Poder verde rellena algo de tu barra de vida";
			ListaDeTips[8] = "El Poder azul es un escudo de energía que te protege de los disparos enemigos";
			ListaDeTips[9] = "El escudo de energía se pierde al pasar el tiempo o si colisionas con un enemigo";
			ListaDeTips[10] = "El Poder amarillo aumenta la cadencia de tus disparos";
			ListaDeTips[11] = "El Poder rojo te dará misiles dirigidos, úsalos sabiamente";
			ListaDeTips[12] = "El Poder púrpura es demoledor, pero mejor dejo que lo descubras tu mismo";
			ListaDeTips[13] = "Puedes mover los Poderes inclinando tu PSVita, ya verás para que es útil esto";

			ListaDeTips[14] = "Es posible detener un disparo enemigo con uno de tus disparos, aunque no es tarea fácil";
			ListaDeTips[15] = "Cada enemigo tiene un sonido característico al aparecer en pantalla, apréndelo para que reacciones rápidamente";
			ListaDeTips[16] = "Aunque parezca mala idea, a veces es necesario disparar a las minas para poder seguir avanzando";
			ListaDeTips[17] = "Si mueres, puedes reiniciar la oleada todas las veces que sean necesarias";
			ListaDeTips[18] = "Al terminar el juego, la próxima vez que mueras se mostrará la pantalla de puntuación";
			ListaDeTips[19] = "Después del final del juego, puedes seguir jugando oleadas infinitas para aumentar tu puntuación";
			ListaDeTips[20] = "Te recomiendo usar auriculares para que disfrutes mejor los sonidos estéreos";
			ListaDeTips[21] = "Este juego es para un solo jugador, no dejes que nadie te diga lo contrario";
			ListaDeTips[22] = "Te ha gustado el juego pero se te ocurren ideas para que sea aún mejor... ¡envíamelas!";
			ListaDeTips[23] = "Presiona R para mostrar algunos concejos,\nL para mostrar el consejo anterior";

		} else {

			ListaDeTips[0] = "The game saves your Campaign progress automatically";
			ListaDeTips[1] = "You can pause the game at almost any time, except during some animations or when some information is being displayed";
			ListaDeTips[2] = "Have you already tried the Photo Mode?, pause the game and use it. You can capture even the FX effects";
			ListaDeTips[3] = "If the screenshots bothers you every time you earn a trophy, you can disable it in the Options";
			ListaDeTips[4] = "You can disable the music of the game in the Options. You may want to use your own music with an external player";
			ListaDeTips[5] = "Survival is an endless mode without save points. Really hardcore";

			ListaDeTips[6] = "Quickly learn the colors of the PowerUps, it is better to know before you get going";
			ListaDeTips[7] = "The green PowerUp refills some of your life bar";
			ListaDeTips[8] = "The blue PowerUp is an energy shield that protects you from enemy fire";
			ListaDeTips[9] = "The energy shield is lost over time or if you collide with an enemy";
			ListaDeTips[10] = "The yellow PowerUp increases the cadence of your shots";
			ListaDeTips[11] = "The red PowerUp will give you homing missiles, use them wisely";
			ListaDeTips[12] = "The purple PowerUp is devastating, but I better let youself to discover it";
			ListaDeTips[13] = "You can move the PowerUps by tilting your PSVita, you'll see what this is useful for";

			ListaDeTips[14] = "It is possible to stop an enemy shot with one of your shots, although it is not an easy task";
			ListaDeTips[15] = "Each enemy has a characteristic sound when appearing on the screen, learn it so you can react quickly";
			ListaDeTips[16] = "Although it seems like a bad idea, sometimes it is necessary to shoot the mines in order to continue advancing";
			ListaDeTips[17] = "If you die in the Campaign, you can restart the wave as many times as necessary";
			ListaDeTips[18] = "When you finish of the Campaign, the next time you die, the score screen will be displayed";
			ListaDeTips[19] = "After the end of the game, you can keep playing infinite waves to increase your score";
			ListaDeTips[20] = "I recommend using headphones to enjoy stereo sounds better";
			ListaDeTips[21] = "This game is single player, don't let anyone tell you otherwise";
			ListaDeTips[22] = "You liked the game but can you think of ideas to make it even better... send them to me!";
			ListaDeTips[23] = "Press R to display some tips,\nL to display the previous one";
		}
	}


	/// <summary>
	/// Ticks once per real second so it keeps pace while Time.timeScale is 0, but skips the
	/// increment while paused, so paused time is not counted.
	/// </summary>
	IEnumerator MostrarTiempo()
	{
		while (!GameOver)
		{
			
			if (!Pausa) 
			{
				tiempo = tiempo.AddSeconds(1d);
				txtOleada.text = tiempo.Hour.ToString("D2") + ":" + tiempo.Minute.ToString("D2") + ":" + tiempo.Second.ToString("D2");
				// In survival the boss-bar caption doubles as a second clock readout.
				VidaBoss.transform.GetChild(2).GetComponentInChildren<Text>().text = txtOleada.text;
			}

			yield return new WaitForSecondsRealtime(1);
		}
	}
	/// <summary>
	/// Sets up one wave: optional delays and banners, per-wave counts from the switch, then the
	/// boss, a mine field or the matching spawner coroutines.
	/// </summary>
	IEnumerator IniciarOleada()
	{
		// pequeño delay
		if (Oleada == 0 && !ModoSurviver)
		{
			// Initial delays: a fresh campaign waits 5 + 2 = 7 seconds, later campaign waves 2
			// seconds, the first survival wave 2 seconds and later survival waves none.
			yield return new WaitForSeconds(5);
		}

		if (!ModoSurviver)
		{
			yield return new WaitForSeconds(2);
		} else {
			if (Oleada == 0) // solo en modo suvivor y la primera vez
			{
				yield return new WaitForSeconds(2);
			}
		}


		// Restarted every wave because Update's StopAllCoroutines at a wave clear also ends the
		// clock.
		if (ModoSurviver)
		{
			StartCoroutine(MostrarTiempo());
		}

		Oleada++;

		if (!ModoSurviver)
		{
			// Wave 6 gets an asteroid warning with pausing blocked while the alarm plays; the
			// asteroid stream it starts keeps running until the wave is cleared.
			if (Oleada == 6)
			{
				SePuedePausar = false;
				miAudio3.clip = sonidoAlarmaAsteroides;
				miAudio3.loop = true;
				miAudio3.Play();
				if (Español)
				{
					txtMensajes.GetComponentInChildren<Text>().text = "Asteroides !";
				} else {
					txtMensajes.GetComponentInChildren<Text>().text = "Asteroid Alert !";
				}
				txtMensajes.SetActive(true);
				StartCoroutine(CrearAsteroides());
				yield return new WaitForSeconds(3f);			
				txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
				yield return new WaitForSeconds(0.5f);
				txtMensajes.SetActive(false);
				yield return new WaitForSeconds(1f);
				miAudio3.Stop();
				SePuedePausar = true;
			}
			if (Oleada == 15)
			{
				// Spawns the wave-15 pickup only while the "R2d2" key is 0 or missing.
				if (PlayerPrefs.GetInt("R2d2") == 0) // solo si no lo tienes ya agarrado
				{
					Instantiate(R2d2, new Vector3(14,0,-1), R2d2.transform.rotation);
				}
			}
			if (Español)
			{
				txtMensajes.GetComponentInChildren<Text>().text = "Oleada " + Oleada.ToString("D2");
			} else {
				txtMensajes.GetComponentInChildren<Text>().text = "- Wave " + Oleada.ToString("D2") + " -";
			}
			txtMensajes.SetActive(true);
			VocesRadio.voz.GladosWaveInicia();
			yield return new WaitForSeconds(5f);
			txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
			yield return new WaitForSeconds(0.5f);
			txtMensajes.SetActive(false);

		} else {
			if (Oleada == 1) // solo una vez en modo survivor
			{
				if (Español)
				{
					txtMensajes.GetComponentInChildren<Text>().text = "- Modo Survival -";
				} else {
					txtMensajes.GetComponentInChildren<Text>().text = "- Survival Mode -";
				}
				txtMensajes.SetActive(true);
				VocesRadio.voz.GladosSurvivalMode();
				yield return new WaitForSeconds(5f);
				txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
				yield return new WaitForSeconds(0.5f);
				txtMensajes.SetActive(false);
			}			
		}

		// Waves 1–8 get 10 enemies with 2 type-1 spawns; waves 10–28 grow by 2 every two waves up
		// to 30; from wave 31 onward (except mine waves) the total equals the wave number with 4
		// type-1 spawns, so wave 31 gets 31.
		switch (Oleada)
		{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				CantidadEnemigosXOleada = 10;
				CantidadEnemigosEstaticos = 2;
			break;
			case 10:
			case 11:
				CantidadEnemigosXOleada = 12;
				CantidadEnemigosEstaticos = 3;
			break;
			case 12:
			case 13:
				CantidadEnemigosXOleada = 14;
				CantidadEnemigosEstaticos = 3;
			break;
			case 14:
			case 15:
				CantidadEnemigosXOleada = 16;
				CantidadEnemigosEstaticos = 3;
			break;
			case 16:
			case 17:
				CantidadEnemigosXOleada = 18;
				CantidadEnemigosEstaticos = 3;
			break;
			case 18:
				CantidadEnemigosXOleada = 20;
				CantidadEnemigosEstaticos = 3;
			break;
			case 20:
			case 21:
				CantidadEnemigosXOleada = 22;
				CantidadEnemigosEstaticos = 3;
			break;
			case 22:
			case 23:
				CantidadEnemigosXOleada = 24;
				CantidadEnemigosEstaticos = 3;
			break;
			case 24:
			case 25:
				CantidadEnemigosXOleada = 26;
				CantidadEnemigosEstaticos = 4;
			break;
			case 26:
			case 27:
				CantidadEnemigosXOleada = 28;
				CantidadEnemigosEstaticos = 4;
			break;
			case 28:
				CantidadEnemigosXOleada = 30;
				CantidadEnemigosEstaticos = 4;
			break;
			// Mine waves: in campaign the counts become 1 and 0 and an alarm banner runs; in
			// survival no case body runs, so the previous wave's counts stay (wave 9 keeps wave
			// 8's 10 and 2), yet the mine field still starts below.
			case 9:
			case 19:
			case 29:
			case 39:
			case 49:
				if (!ModoSurviver)
				{
					CantidadEnemigosXOleada = 1;
					CantidadEnemigosEstaticos = 0;

					SePuedePausar = false;
					miAudio3.clip = sonidoAlarmaAsteroides;
					miAudio3.loop = true;
					miAudio3.Play();
					if (Español)
					{
						txtMensajes.GetComponentInChildren<Text>().text = "Campo de Minas !";
					} else {
						txtMensajes.GetComponentInChildren<Text>().text = "Minefield Alert !";
					}
					txtMensajes.SetActive(true);
					yield return new WaitForSeconds(3f);			
					txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
					yield return new WaitForSeconds(0.5f);
					txtMensajes.SetActive(false);
					yield return new WaitForSeconds(1f);
					miAudio3.Stop();
					SePuedePausar = true;
				}
			break;
			case 30:

				// Boss wave: both counts become 0, and the wave does not end through Update
				// because OleadaIniciada is never set for it; it continues only after
				// MostrarFinal.
				Musica.musica.MusicaBoss();

				CantidadEnemigosXOleada = 0;
				CantidadEnemigosEstaticos = 0;

				if (!ModoSurviver)
				{
					if (Español)
					{
						txtMensajes.GetComponentInChildren<Text>().text = "- Jefe Final -";
					} else {
						txtMensajes.GetComponentInChildren<Text>().text = "- Boss fight -";
					}
					txtMensajes.SetActive(true);
					yield return new WaitForSeconds(3f);			
					txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
					yield return new WaitForSeconds(0.5f);
					txtMensajes.SetActive(false);
				}
				VidaBoss.SetActive(true);
			break;
			// Unlisted waves, in practice every wave from 31 on that is not a mine wave.
			default:
				CantidadEnemigosXOleada = Oleada;
				CantidadEnemigosEstaticos = 4;
			break;
		}

		// Reset after the banners so spawners from a new wave count from zero.
		EnemigosCreados = 0;
		EnemigosXOleadaQuedan = CantidadEnemigosXOleada;

		if (Oleada == 30) // boss
		{
			
			Instantiate(Boss, new Vector3(0, 5, -6), Boss.transform.rotation);

		} else {

			// Mine waves leave OleadaIniciada false; CrearMinas sets it once the field is gone.
			if (Oleada == 9 || Oleada == 19 || Oleada == 29 || Oleada == 39 || Oleada == 49)
			{
				StartCoroutine(CrearMinas());
			} else {
				
				// Spawners stack by wave: asteroids join from 7, type 2 from 10, type 4 from 15
				// and type 3 from 20, all sharing EnemigosCreados and the wave total.
				if (Oleada >= 1)
				{
					StartCoroutine(CrearEnemigo1());
				}
				if (Oleada >= 7)
				{
					StartCoroutine(CrearAsteroides());
				}
				if (Oleada >= 10)
				{
					StartCoroutine(CrearEnemigo2());
				}
				if (Oleada >= 15)
				{
					StartCoroutine(CrearEnemigo4());
				}
				if (Oleada >= 20)
				{
					StartCoroutine(CrearEnemigo3());
				}

				OleadaIniciada = true;
			}
			
		}
	}
	/// <summary>
	/// Spawns type-1 enemies every 1–3 seconds while both the wave total and the type-1 cap allow;
	/// like the other looping spawners it only ends at GameOver or Update's StopAllCoroutines.
	/// </summary>
	IEnumerator CrearEnemigo1()
	{
		bool Primero = true;

		while (!GameOver)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(1f,3f));

			// Both limits apply: in waves 1–8, only 2 of the 10 allowed spawns can come from here.
			if (EnemigosCreados < CantidadEnemigosXOleada && CantidadEnemigosEstaticos > 0 && !GameOver)
			{
				CantidadEnemigosEstaticos--;
				EnemigosCreados++;

				miAudio1.Play();

				int Id = UnityEngine.Random.Range(0, Enemigos1.Length);
				Instantiate(Enemigos1[Id], new Vector3(UnityEngine.Random.Range(-8f, 8f), 1, 6), Enemigos1[Id].transform.rotation);

				// The intro card shows only for the first spawn of campaign wave 1; its 4-second
				// wait also pauses this spawner.
				if (!ModoSurviver && Oleada == 1 && Primero)
				{
					Primero = false;

					PresentacionEnemigos.transform.GetChild(2).GetComponent<Image>().sprite = FotosEnemigos[0];
					if (Español)
					{
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemigo # 1";
					} else {
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemy # 1";
					}
					PresentacionEnemigos.GetComponentsInChildren<Text>()[1].text = "Space Invader";
					PresentacionEnemigos.SetActive(true);
					yield return new WaitForSeconds(4f);
					PresentacionEnemigos.SetActive(false);
				}
				
			}
		}
	}
	IEnumerator CrearEnemigo2()
	{
		bool Primero = true;
		
		while (!GameOver)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(3f,7f));

			// No per-type cap here; only the wave total limits type-2 spawns, every 3–7 seconds.
			if (EnemigosCreados < CantidadEnemigosXOleada && !GameOver)
			{
				EnemigosCreados++;

				miAudio2.Play();

				Instantiate(Enemigo2, new Vector3(UnityEngine.Random.Range(-8f, 8f), 1, 6), Enemigo2.transform.rotation);

				if (!ModoSurviver && Oleada == 10 && Primero)
				{
					Primero = false;

					PresentacionEnemigos.transform.GetChild(2).GetComponent<Image>().sprite = FotosEnemigos[1];
					if (Español)
					{
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemigo # 2";
					} else {
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemy # 2";
					}
					PresentacionEnemigos.GetComponentsInChildren<Text>()[1].text = "Space Kamikaze";
					PresentacionEnemigos.SetActive(true);
					yield return new WaitForSeconds(4f);
					PresentacionEnemigos.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Type-3 enemies spawn every 7–10 seconds at a fixed left-side position.
	/// </summary>
	IEnumerator CrearEnemigo3()
	{
		bool Primero = true;

		while (!GameOver)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(7f,10f));

			if (EnemigosCreados < CantidadEnemigosXOleada && !GameOver)
			{
				EnemigosCreados++;

				// Resets loop because the alarm code leaves miAudio3 looping.
				miAudio3.clip = sonidoNuevoEnemigo3;
				miAudio3.loop = false;
				miAudio3.Play();

				Instantiate(Enemigo3, new Vector3(-11, 1, 4), Enemigo3.transform.rotation);

				if (!ModoSurviver && Oleada == 20 && Primero)
				{
					Primero = false;

					PresentacionEnemigos.transform.GetChild(2).GetComponent<Image>().sprite = FotosEnemigos[2];
					if (Español)
					{
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemigo # 4";
					} else {
						PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemy # 4";
					}
					PresentacionEnemigos.GetComponentsInChildren<Text>()[1].text = "Space Bomber";
					PresentacionEnemigos.SetActive(true);
					yield return new WaitForSeconds(4f);
					PresentacionEnemigos.SetActive(false);
				}

			}
		}
	}
	/// <summary>
	/// Unlike the other spawners this has no loop, so it makes at most one type-4 spawn per wave,
	/// 10–20 seconds in.
	/// </summary>
	IEnumerator CrearEnemigo4()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(10f,20f));

		if (EnemigosCreados < CantidadEnemigosXOleada && !GameOver)
		{
			EnemigosCreados++;

			miAudio4.Play();

			bool Izq = UnityEngine.Random.Range(0, 2) == 0;

			if (Izq)
			{
				// The target and PosX are written on the prefab before Instantiate, so the new
				// copy gets them; the left spawn targets Player2 and the right spawn Player1.
				Enemigo4.GetComponent<Enemigo4>().Objetivo = Player2;
				Enemigo4.GetComponent<Enemigo4>().PosX = -7.9f;
				Instantiate(Enemigo4, new Vector3(-11, 1, 2.3f), Enemigo4.transform.rotation);
			} else {
				Enemigo4.GetComponent<Enemigo4>().Objetivo = Player1;
				Enemigo4.GetComponent<Enemigo4>().PosX = 7.9f;
				Instantiate(Enemigo4, new Vector3(11, 1, 2.3f), Enemigo4.transform.rotation);
			}

			// No first-spawn flag is needed because this coroutine spawns only once.
			if (!ModoSurviver && Oleada == 15)
			{
				PresentacionEnemigos.transform.GetChild(2).GetComponent<Image>().sprite = FotosEnemigos[3];
				if (Español)
				{
					PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemigo # 3";
				} else {
					PresentacionEnemigos.GetComponentsInChildren<Text>()[0].text = "Enemy # 3";
				}
				PresentacionEnemigos.GetComponentsInChildren<Text>()[1].text = "Space Bat";
				PresentacionEnemigos.SetActive(true);
				yield return new WaitForSeconds(4f);
				PresentacionEnemigos.SetActive(false);
			}
			
		}
	}
	/// <summary>
	/// Needs at least three entries in Asteroides since the index is drawn from 0 to 2; spawns from
	/// x = -10 at a random depth.
	/// </summary>
	IEnumerator CrearAsteroides()
	{
		while (!GameOver)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(1f,3f));

			int Id = UnityEngine.Random.Range(0, 3);
			Instantiate(Asteroides[Id], new Vector3(-10, 1, UnityEngine.Random.Range(-5f, 5f)), Quaternion.identity);

		}
	}
	/// <summary>
	/// Mine totals: 100 for wave 9, 150 for 19, 200 for 29 and 300 above 30, as with waves 39 and
	/// 49.
	/// </summary>
	IEnumerator CrearMinas()
	{
		int Cantidad = 100;

		if (Oleada == 19)
		{
			Cantidad = 150;
		} else if (Oleada == 29) {
			Cantidad = 200;
		} else if (Oleada > 30) {
			Cantidad = 300;
		}

		// In campaign the wave HUD shows the mines left as three digits, which is why Update skips
		// its text on mine waves.
		if (!ModoSurviver)
		{
			if (Español)
			{
				txtOleada.text = "Minas " + Cantidad.ToString("D3");
			} else {
				txtOleada.text = "Mines " + Cantidad.ToString("D3");
			}
		}

		yield return new WaitForSeconds(2f);

		while (!GameOver)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));

			// One mine every 0 to 1 seconds until the count runs out.
			if (Cantidad > 0)
			{
				Cantidad--;
				Instantiate(Minas, new Vector3(UnityEngine.Random.Range(-8.5f, 8.5f), 1, 6), Quaternion.identity);

				if (!ModoSurviver)
				{
					if (Español)
					{
						txtOleada.text = "Minas " + Cantidad.ToString("D3");
					} else {
						txtOleada.text = "Mines " + Cantidad.ToString("D3");
					}
				}

			} else {

				// Ends the wave only after no object tagged "Minas" is left in the scene, polling
				// once a second.
				while (GameObject.FindGameObjectsWithTag("Minas").Length > 0)
				{
					yield return new WaitForSeconds(1f);
				}

				// Setting both values lets Update see a finished started wave on its next frame
				// and stop this coroutine.
				if (!GameOver)
				{
					EnemigosXOleadaQuedan = 0;
					OleadaIniciada = true;
				}
			}
		}
	}

	/// <summary>
	/// Per-frame driver: wave HUD text, wave advance, tip cycling, pause toggle, the post-ending
	/// continue and, once GameOver is set, a single game-over sequence.
	/// </summary>
	public void Update () {

		if (!GameOver)
		{
			if (!ModoSurviver) // mostrar puntos de oleada
			{
				if (Oleada > 0 && OleadaIniciada)
				{
					// Mine waves are excluded because CrearMinas owns txtOleada then; survival is
					// excluded because MostrarTiempo writes the clock there.
					if (Oleada != 9 && Oleada != 19 && Oleada != 29 && Oleada != 39 && Oleada != 49)
					{
						txtOleada.text = "[ " + Oleada.ToString("D2") + " ] - " + EnemigosXOleadaQuedan.ToString("D2") + "/" + CantidadEnemigosXOleada.ToString("D2");
					}
				} else {
					if (Oleada != 9 && Oleada != 19 && Oleada != 29 && Oleada != 39 && Oleada != 49)
					{
						txtOleada.text = string.Empty;
					}
				}
			}


			// iniciar nueva oleada
			if (EnemigosXOleadaQuedan == 0 && OleadaIniciada)
			{
				// Cleared first so this block runs once per wave; StopAllCoroutines ends every
				// spawner loop of the finished wave, which would otherwise keep running alongside
				// the new wave's.
				OleadaIniciada = false;

				if (!ModoSurviver)
				{
					VocesRadio.voz.SonidoWaveClear();
					StopAllCoroutines();

					// guardar la oleada
					PlayerPrefs.SetInt("Oleada",Oleada);
					// The saved wave is the one just cleared, matching how Start resumes at the
					// next one.
					PlayerPrefs.SetInt("Puntos",Puntos);
					PlayerPrefs.Save();
				} else {
					StopAllCoroutines();
				}
				
				StartCoroutine(IniciarOleada());
			}

			// Tip keys only act while paused and only when a tip text is assigned.
			if (Pausa) // solo si freno el juego
			{
				if (txtGuion != null)
				{
					if (Input.GetKeyDown(KeyCode.Joystick1Button4)) // L
					{
						IdTip--; // ir al anterior consejo
						// Decrementing from 0 wraps the byte to 255, so anything above 200 goes to
						// 22, the last tip.
						if (IdTip > 200)
						{
							IdTip = 22;
						}
						txtGuion.text = ListaDeTips[IdTip];
					} else if (Input.GetKeyDown(KeyCode.Joystick1Button5)) { // R
						IdTip++; // mostrar el siguiente concejo
						// Wraps 22 to 0 and also leaves the key-hint entry 23 the first time R is
						// pressed after pausing.
						if (IdTip >= 23)
						{
							IdTip = 0;
						}
						txtGuion.text = ListaDeTips[IdTip];
					}
				}			
			}

			// menu pausa
			if (!Ganaste && Oleada > 0)
			{		
				// Pause is also ignored before wave 1 and after a win, and toggling is blocked
				// while a trophy is being shown.
				if (!Trofeos.trofeo.Mostrando) // no se esta mostrando un trofeo
				{
					if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.P)) // pause
					{
						if (Pausa)
						{
							QuitarPausa();
						} else {

							// A pause can't start while any banner is up or during alarm sequences
							// that clear SePuedePausar.
							if (!txtMensajes.activeInHierarchy && SePuedePausar)
							{
								Camara.instancia.shakeDuracion = 0;
								Camara.instancia.CentrarCamara();

								if (Español)
								{
									txtMensajes.GetComponentInChildren<Text>().text = "- Pausa -";
								} else {
									txtMensajes.GetComponentInChildren<Text>().text = "- Pause -";
								}

								// Animators are turned off so the colors set below are not
								// overwritten while the time scale is 0.
								txtMensajes.GetComponent<Animator>().enabled = false;

								Menu.transform.GetChild(3).gameObject.SetActive(true);

								MenuOpciones.SetActive(true);
								txtMensajes.SetActive(true);
								txtMensajes.GetComponentInChildren<Image>().color = Color.white;
								txtMensajes.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7450981f);

								if (Español)
								{
									Menu.transform.GetChild(0).GetComponentInChildren<Text>().text = "Continuar";
								} else {
									Menu.transform.GetChild(0).GetComponentInChildren<Text>().text = "Continue";
								}


								Menu.GetComponent<Animator>().enabled = false;

								Menu.transform.GetChild(0).GetComponent<Image>().color = Color.white;
								Menu.transform.GetChild(0).GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7450981f);

								Menu.transform.GetChild(1).GetComponent<Image>().color = Color.white;
								Menu.transform.GetChild(1).GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7450981f);

								Menu.SetActive(true);
								// Cleared then set so the first menu button gets focus for pad
								// navigation.
								EventSystem.current.SetSelectedGameObject(null);
								EventSystem.current.SetSelectedGameObject(Menu.transform.GetChild(0).gameObject);

								Musica.musica.Pausa();
								Pausa = true;

								if (txtGuion != null)
								{
									txtGuion.gameObject.SetActive(true);
									txtGuion.GetComponent<Animator>().enabled = false;
									txtGuion.color = Color.white;

									// Each pause opens on the key-hint entry rather than the last
									// tip seen.
									txtGuion.text = ListaDeTips[23];
								}
	  
								// Freezes scaled time, which also holds every WaitForSeconds in
								// the wave and spawner coroutines.
								Time.timeScale = 0;
							}
						}

					}
				}
			}

			// In campaign it waits for any key, saves the wave with "Ganado" set to 1 and starts
			// the next wave; in survival it continues at once.
			if (ContinuarDespuesFinal)
			{
				if (!ModoSurviver)
				{
					if (Input.anyKeyDown)
					{
						txtFinalContra.GetComponent<Animator>().SetBool("Hide", true);
						ContinuarDespuesFinal = false;

						OleadaIniciada = false;

						// guardar
						PlayerPrefs.SetInt("Oleada",Oleada);
						PlayerPrefs.SetInt("Puntos",Puntos);
						// The ending has already been shown, so this flag is written only here.
						PlayerPrefs.SetInt("Ganado", 1); // 1 = se termino el juego y gano, no se borra al morir
						PlayerPrefs.Save();

						StartCoroutine(IniciarOleada());

						Musica.musica.Stop();
						Musica.musica.MusicaPrincipal();

						Ganaste = false;
					}
				} else {
					
					// Survival runs past the boss without a key press and without saving.
					ContinuarDespuesFinal = false;

					OleadaIniciada = false;

					// The boss wave's timer stops here, as at a wave clear; IniciarOleada starts it again.
					StopAllCoroutines();
					StartCoroutine(IniciarOleada());
					
					Musica.musica.Stop();
					Musica.musica.MusicaPrincipal();

					Ganaste = false;
				}
			}

		} else if (!MostrandoGameOver) {

			// The flag makes this branch run once even though GameOver stays true for later
			// frames.
			MostrandoGameOver = true;
			StartCoroutine(MostrarGameOver());

			if (!ModoSurviver)
			{
				// Only campaign deaths are counted and saved.
				VecesMuerto++;
				PlayerPrefs.SetInt("Muerto", VecesMuerto);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Undoes the pause menu, including photo-mode UI, and restores time scale 1.
	/// </summary>
	public void QuitarPausa() 
	{	
		// Time starts again first so the rest of the resume runs at normal speed.
		Time.timeScale = 1;

		if (txtGuion != null)
		{
			txtGuion.gameObject.SetActive(false);
		}
		ModoFotoUI.SetActive(false);
		GameHUD.SetActive(true);

		Camara.instancia.ModoFoto = false;
		Camara.instancia.CentrarCamara();

		txtMensajes.SetActive(false);
		txtMensajes.GetComponent<Animator>().enabled = true;

		Menu.SetActive(false);
		Menu.GetComponent<Animator>().enabled = true;

		MenuOpciones.SetActive(false);

		// Called on both pause and resume.
		Musica.musica.Pausa();

		MoverFondo.instancia.ResetearPosicion(); // para que no se vean las lineas del mapa
		Pausa = false;
	}

	/// <summary>
	/// Waits 6 seconds of scaled time, then shows either a score panel or a short banner, and
	/// finally a Retry menu.
	/// </summary>
	IEnumerator MostrarGameOver()
	{
		Musica.musica.MusicaGameOver();
		yield return new WaitForSeconds(6f);

		if (!ModoSurviver)
		{
			// Campaign deaths after the boss (wave above 30) show the full score panel with deaths
			// and difficulty; earlier deaths only show the banner.
			if (Oleada > 30)
			{
				txtFinalContra.SetActive(false);

				if (Dificultad == 2) {
					
					if (Español)
					{
						txtFinalContra.GetComponentInChildren<Text>().text = "- Perdiste ! - (MODO FÁCIL)\n\nTu puntuación: " + Puntos + " pts\nMoriste: " + VecesMuerto + " veces\n\n* toma una foto y compártela.";
					} else {
						txtFinalContra.GetComponentInChildren<Text>().text = "- Game Over ! - (EASY MODE)\n\nYour score: " + Puntos + " pts\nYou died: " + VecesMuerto + " times\n\n* picture this and share.";
					}

				} else {

					if (Español)
					{
						txtFinalContra.GetComponentInChildren<Text>().text = "- Perdiste ! -\n\nTu puntuación: " + Puntos + " pts\nMoriste: " + VecesMuerto + " veces\n\n* toma una foto y compártela.";
					} else {
						txtFinalContra.GetComponentInChildren<Text>().text = "- Game Over ! -\n\nYour score: " + Puntos + " pts\nYou died: " + VecesMuerto + " times\n\n* picture this and share.";
					}


				}
				txtFinalContra.SetActive(true);

				// Moves the menu down so it sits below the score panel.
				Menu.transform.localPosition = new Vector3(0, -256, 0);
			} else {
				if (Español)
				{
					txtMensajes.GetComponentInChildren<Text>().text = "Perdiste !";
				} else {
					txtMensajes.GetComponentInChildren<Text>().text = "Game Over !";
				}
				txtMensajes.SetActive(true);

			}
		} else {

				// Survival always shows the panel with score and survival time taken from tiempo.
				if (Español)
				{
					txtFinalContra.GetComponentInChildren<Text>().text = "- Perdiste ! - (MODO SURVIVAL)\n\nTu puntuación: " + Puntos + " pts\nSobreviviste durante: " + tiempo.Hour.ToString("D2") + ":" + tiempo.Minute.ToString("D2") + ":" + tiempo.Second.ToString("D2") + "\n\n* toma una foto y compártela.";
				} else {
					txtFinalContra.GetComponentInChildren<Text>().text = "- Game Over ! - (SURVIVAL MODE)\n\nYour score: " + Puntos + " pts\nYou survived for: " + tiempo.Hour.ToString("D2") + ":" + tiempo.Minute.ToString("D2") + ":" + tiempo.Second.ToString("D2") + "\n\n* picture this and share.";
				}
				txtFinalContra.SetActive(true);
				Menu.transform.localPosition = new Vector3(0, -256, 0);
		}

		VocesRadio.voz.GladosGameOver();

		yield return new WaitForSeconds(1f);

		if (Español)
		{
			Menu.transform.GetChild(0).GetComponentInChildren<Text>().text = "Reitentar";
		} else {
			Menu.transform.GetChild(0).GetComponentInChildren<Text>().text = "Retry";
		}

		// The fourth menu child, labeled Modo Foto in Spanish, is hidden on game over.
		Menu.transform.GetChild(3).gameObject.SetActive(false);

		Menu.SetActive(true);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(Menu.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Stores the reported life for one side and clears ConVida while either side is at or below
	/// half the normal starting life; with Dificultad 2 the limit is 10, so lives of 14 and 10 give
	/// false.
	/// </summary>
	public void VidaControl(bool PlayerIzquierdo, int Vida)
	{
		if (PlayerIzquierdo)
		{
			VidaPlayer1 = Vida;
		} else {
			VidaPlayer2 = Vida;
		}

		if (VidaPlayer1 <= 5 * Dificultad || VidaPlayer2 <= 5 * Dificultad)
		{
			ConVida = false;
		} else {
			ConVida = true;
		}
	}
	/// <summary>
	/// Accepts any amount, including 0 to refresh the display, and pads the text to at least five
	/// digits.
	/// </summary>
	public void AgregarPuntos(int Cantidad)
	{
		Puntos += Cantidad;
		txtPuntos.text = Puntos.ToString("D5");

		Trofeos.trofeo.MostrarTrofeoXPuntos(Puntos);
	}

	public void DesactivarAnimatorVidaBoss()
	{
		VidaBoss.GetComponent<Animator>().enabled = false;
	}
	/// <summary>
	/// Marks the win, which blocks pausing, hides the boss bar and starts the delayed ending.
	/// </summary>
	public void MostrarFinal()
	{	
		Ganaste = true;
		VidaBoss.SetActive(false);
		StartCoroutine(MostrarFinalRetrasado());
	}
	IEnumerator MostrarFinalRetrasado()
	{
		yield return new WaitForSeconds(2f);
		// A death during the 2-second delay cancels the whole ending.
		if (!instancia.GameOver)
		{
			Musica.musica.MusicaFinal();

			if (!ModoSurviver)
			{
				if (Español)
				{
					txtMensajes.GetComponentInChildren<Text>().text = "- Ganaste ! -";
				} else {
					txtMensajes.GetComponentInChildren<Text>().text = "- You Win ! -";
				}
			} else {
				if (Español)
				{
					txtMensajes.GetComponentInChildren<Text>().text = "Esto no ha terminado";
				} else {
					txtMensajes.GetComponentInChildren<Text>().text = "- This isn't over -";
				}
			}
			txtMensajes.SetActive(true);
			yield return new WaitForSeconds(1f);
			Trofeos.trofeo.MostrarTrofeoOtros(5);
			yield return new WaitForSeconds(4f);			
			txtMensajes.GetComponent<Animator>().SetBool("Hide", true);
			yield return new WaitForSeconds(0.5f);
			txtMensajes.SetActive(false);

			if (!ModoSurviver)
			{
				Musica.musica.MusicaFinalContra();

				txtFinalContra.SetActive(true);

				yield return new WaitForSeconds(0.5f);
				VocesRadio.voz.GladosFinal();

				yield return new WaitForSeconds(11f);

				// Holds the credits panel until a key is pressed, 11.5 seconds after it opened.
				while (!Input.anyKeyDown)
				{
					yield return null;
				}

				txtFinalContra.GetComponent<Animator>().SetBool("Hide", true);
				yield return new WaitForSeconds(0.5f);
				txtFinalContra.SetActive(false);

				// The panel is refilled while hidden and shown again as the hint that more waves
				// follow.
				if (Español)
				{
					txtFinalContra.GetComponentInChildren<Text>().text = "Ahora a por más oleadas\npara aumentar tu puntuación.\n\n\nGracias por jugar\n- Belteza -";
				} else {
					txtFinalContra.GetComponentInChildren<Text>().text = "Now you can go for more waves\nto increase your score.\n\n\nThanks for playing\n- Belteza -";
				}

				txtFinalContra.SetActive(true);
			}
			
			yield return new WaitForSeconds(1f);
			// Handing off to Update, which needs a second key press in campaign before the next
			// wave starts.
			ContinuarDespuesFinal = true;
		}
	}
}
