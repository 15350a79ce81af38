/*
 * Drives the main menu scene. Awake registers the shared instance and reads the saved wave. Start
 * localises labels, restores the option toggles and fills the tip list. Update handles the back
 * button, help paging and keeping a control selected, while BotonClick dispatches every menu
 * button by an integer id. Progress and settings live in PlayerPrefs, which this class reads and
 * writes before Comenzar fades the music and loads a game scene. The Animator on this object shows
 * and hides Menu2 and Menu3, with DarFoco2 and DarFoco3 moving the selection afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;

public class Menu : MonoBehaviour
{
	public GameObject botonNuevo;
	public GameObject botonOpciones;
	public Button botonContinuar;
	public GameObject botonHelp;
	public GameObject botonCreditos;
	public Toggle TogleScreenShot;
	public Toggle TogleMusica;
	public GameObject Menu2;
	public GameObject Menu3;
	public GameObject Trampas;
	public GameObject FadeMenu;
	public Text txtTips;
	public GameObject HelpCredit;
	public Sprite Ayuda1;
	public Sprite Ayuda2;
	public Sprite Creditos;
	public Sprite Ayuda1_es;
	public Sprite Ayuda2_es;
	public Sprite Creditos_es;
	byte ViendoOption = 0; //0 ninguno, 1 ayuda, 2 credits
	/// <summary>
	/// Last non-null selection seen by Update; it is restored whenever the EventSystem loses its
	/// selection, so controller navigation always has a starting point.
	/// </summary>
	GameObject UltimoBotonSelecionado;
	/// <summary>
	/// Gates BotonSonido; BotonClick and Update clear it before opening or closing a submenu, and
	/// nothing in this class sets it back to true.
	/// </summary>
	public bool SonarBoton;
	AudioSource miAudio1;
	AudioSource miAudio2;
	/// <summary>
	/// Saved campaign wave, counted from zero: the Continue label shows Oleada + 1, and the wave
	/// buttons keep it within 0..29.
	/// </summary>
	int Oleada;
	/// <summary>
	/// Counts presses of button id 4 made while Menu2 is hidden; the seventh such press shows
	/// Trampas.
	/// </summary>
	int TrampaYa;
	public bool Ganado;
	/// <summary>
	/// Handle of the running MostrarTips loop, kept so DetenerTips can stop it; it stays null until
	/// IniciarTips runs.
	/// </summary>
	Coroutine TipsLoop;
	/// <summary>
	/// Fixed at 23 entries; Start fills every slot in the chosen language, and MostrarTips cycles
	/// over ListaDeTips.Length, so the size and the assignments must stay matched.
	/// </summary>
	string[] ListaDeTips = new string[23];
	bool Español;

	/// <summary>
	/// Shared instance: the first Menu to wake claims it, and any later one destroys its own
	/// GameObject.
	/// </summary>
	public static Menu menutips;

	void Awake()
	{
		if (menutips == null)
		{
			menutips = this; 
		}
		else if (menutips != this)
		{
			Destroy(gameObject);   
		} 
			
		// Needs at least two AudioSources on this object: index 0 plays the menu music that the
		// music toggle starts and stops, index 1 the button sound played by BotonSonido.
		miAudio1 = GetComponents<AudioSource>()[0];
		miAudio2 = GetComponents<AudioSource>()[1];
		Oleada = PlayerPrefs.GetInt("Oleada", 0);

		// With no saved wave there is nothing to continue, so the Continue button is disabled and
		// its label is drawn greyed and partly transparent.
		if (Oleada == 0)
		{
			botonContinuar.interactable = false;
			botonContinuar.GetComponentInChildren<Text>().color = new Color(71/255.0f, 71/255.0f, 71/255.0f, 190/255.0f);
		}
	}

	public void Start()
	{
		// A Spanish system language replaces the English labels set in the scene; Menu2 and Menu3
		// labels are found by child index, so reordering those children changes which label gets
		// which text.
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			Español = true;
			botonNuevo.GetComponentInChildren<Text>().text = "Iniciar";
			botonContinuar.GetComponentInChildren<Text>().text = "Continuar";
			botonOpciones.GetComponentInChildren<Text>().text = "Opciones";
			botonHelp.GetComponentInChildren<Text>().text = "Ayuda";
			botonCreditos.GetComponentInChildren<Text>().text = "Créditos";
			Menu2.transform.GetChild(0).GetComponentInChildren<Text>().text = "Campaña";
			Menu2.transform.GetChild(2).GetComponentInChildren<Text>().text = "Fácil";
			Menu2.transform.GetChild(3).GetComponentInChildren<Text>().text = "\nModo";
			Menu2.transform.GetChild(4).GetComponentsInChildren<Text>()[1].text = "Se desbloquea al ganarte el juego";
			Menu3.transform.GetChild(0).GetComponentInChildren<Text>().text = "Opciones";
			Menu3.transform.GetChild(1).GetComponentInChildren<Text>().text = "Cap.P.T";
			Menu3.transform.GetChild(2).GetComponentInChildren<Text>().text = "Música";
			HelpCredit.GetComponentInChildren<Text>().text = "cerrar";
		}
		// Missing keys default to 1, so screenshots and music start enabled on a fresh install.
		TogleScreenShot.isOn = PlayerPrefs.GetInt("ScreenShots", 1) == 1 ? true : false;
		TogleMusica.isOn = PlayerPrefs.GetInt("MusicaOn", 1) == 1 ? true : false;
		if (TogleMusica.isOn)
			miAudio1.Play();
		else
			miAudio1.Stop();
		Ganado = PlayerPrefs.GetInt("Ganado", 0) == 1 ? true : false;
		// Once the game has been won, Menu2's child 3 label turns white, child 4 becomes clickable
		// and child 4's second child, the locked notice, is hidden.
		if (Ganado)
		{
			Menu2.transform.GetChild(3).GetComponent<Text>().color = Color.white;
			Menu2.transform.GetChild(4).GetComponent<Button>().interactable = true;
			Menu2.transform.GetChild(4).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 190/255.0f);
			Menu2.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
		}
		// Both stored strings are reset to "." on every visit to the menu.
		PlayerPrefs.SetString("GladosIniciaUsados", ".");
		PlayerPrefs.SetString("GladosGameOverUsados", ".");
		PlayerPrefs.Save();

		// Focus goes to Continue only when a saved wave exists; otherwise the selection stays as
		// the scene's EventSystem set it.
		if (Oleada > 0)
		{
			// Seleccionamos el botón
			EventSystem.current.SetSelectedGameObject(botonContinuar.gameObject);
		}
		//Preparo la lista de tips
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
		}
		else
		{
			ListaDeTips[0] = "Tip: The game saves your Campaign progress automatically";
			ListaDeTips[1] = "Tip: You can pause the game at almost any time, except during some animations or when some information is being displayed";
			ListaDeTips[2] = "Tip: Have you already tried the Photo Mode?, pause the game and use it. You can capture even the FX effects";
			ListaDeTips[3] = "Tip: If the screenshots bothers you every time you earn a trophy, you can disable it in the Options";
			ListaDeTips[4] = "Tip: You can disable the music of the game in the Options. You may want to use your own music with an external player";
			ListaDeTips[5] = "Tip: Survival is an endless mode without save points. Really hardcore";
			ListaDeTips[6] = "Tip: Quickly learn the colors of the PowerUps, it is better to know before you get going";
			ListaDeTips[7] = "Tip: The green PowerUp refills some of your life bar";
			ListaDeTips[8] = "Tip: The blue PowerUp is an energy shield that protects you from enemy fire";
			ListaDeTips[9] = "Tip: The energy shield is lost over time or if you collide with an enemy";
			ListaDeTips[10] = "Tip: The yellow PowerUp increases the cadence of your shots";
			ListaDeTips[11] = "Tip: The red PowerUp will give you homing missiles, use them wisely";
			ListaDeTips[12] = "Tip: The purple PowerUp is devastating, but I better let youself to discover it";
			ListaDeTips[13] = "Tip: You can move the PowerUps by tilting your PSVita, you'll see what this is useful for";
			ListaDeTips[14] = "Tip: It is possible to stop an enemy shot with one of your shots, although it is not an easy task";
			ListaDeTips[15] = "Tip: Each enemy has a characteristic sound when appearing on the screen, learn it so you can react quickly";
			ListaDeTips[16] = "Tip: Although it seems like a bad idea, sometimes it is necessary to shoot the mines in order to continue advancing";
			ListaDeTips[17] = "Tip: If you die in the Campaign, you can restart the wave as many times as necessary";
			ListaDeTips[18] = "Tip: When you finish of the Campaign, the next time you die, the score screen will be displayed";
			ListaDeTips[19] = "Tip: After the end of the game, you can keep playing infinite waves to increase your score";
			ListaDeTips[20] = "Tip: I recommend using headphones to enjoy stereo sounds better";
			ListaDeTips[21] = "This game is single player, don't let anyone tell you otherwise";
			ListaDeTips[22] = "You liked the game but can you think of ideas to make it even better... send them to me!";
		}
	}

	public void Update()
	{
		// While the help or credits panel is up, the back button closes it and returns focus to
		// whichever button opened it, using ViendoOption to tell them apart.
		if (HelpCredit.activeInHierarchy)
		{
			if (Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.B))
			{
				if (ViendoOption == 1)
				{
					EventSystem.current.SetSelectedGameObject(botonHelp);
				}
				else if (ViendoOption == 2)
				{
					EventSystem.current.SetSelectedGameObject(botonCreditos);
				}
				// The panel's Animator hides it, and ViendoOption returns to 0 so BotonClick
				// accepts buttons again.
				HelpCredit.GetComponent<Animator>().SetBool("Hide", true);
				ViendoOption = 0;
			}
			else if (ViendoOption == 1)
			{
				// Right on the d-pad shows the second help page, left shows the first; credits
				// have a single page, so paging applies only when ViendoOption is 1.
				if (Input.GetAxis("dpad1_horizontal") > 0)
				{
					if (Español)
						HelpCredit.GetComponent<Image>().sprite = Ayuda2_es;
					else
						HelpCredit.GetComponent<Image>().sprite = Ayuda2;
				}
				if (Input.GetAxis("dpad1_horizontal") < 0)
				{
					if (Español)
						HelpCredit.GetComponent<Image>().sprite = Ayuda1_es;
					else
						HelpCredit.GetComponent<Image>().sprite = Ayuda1;
				}
			}
		}
		// Joystick button 1 backs out of a submenu: the Animator flag is cleared and the DarFoco
		// coroutine returns focus to the main button that opened it.
		if (Menu2.activeInHierarchy && Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			SonarBoton = false;
			GetComponent<Animator>().SetBool("ShowMenu2", false);
			StartCoroutine(DarFoco2(false));
		}
		if (Menu3.activeInHierarchy && Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			SonarBoton = false;
			GetComponent<Animator>().SetBool("ShowMenu3", false);
			StartCoroutine(DarFoco3(false));
		}
		// A null selection, for example after a mouse click on empty space, is replaced by the
		// last remembered one.
		if (EventSystem.current.currentSelectedGameObject != null)
		{
			UltimoBotonSelecionado = EventSystem.current.currentSelectedGameObject;
		}
		else
		{
			EventSystem.current.SetSelectedGameObject(UltimoBotonSelecionado);
		}
	}

	public void IniciarTips()
	{
		// Each call starts a new loop and keeps only the latest handle, so DetenerTips stops only
		// the most recently started loop.
		TipsLoop = StartCoroutine(MostrarTips());
	}

	public void DetenerTips()
	{
		// Does nothing when IniciarTips has not run yet.
		if (TipsLoop != null)
			StopCoroutine(TipsLoop);
	}

	IEnumerator MostrarTips()
	{
		// Starts at a random index but advances before showing, so the first tip is the one after
		// the pick; with 23 tips a pick of 22 wraps to index 0. Each tip stays for 6 seconds.
		int IdTip = Random.Range(0, ListaDeTips.Length);
        while (true) 
		{
			IdTip += 1;
			if (IdTip == ListaDeTips.Length)
			{
				IdTip = 0;
			}
			txtTips.text = ListaDeTips[IdTip];
			yield return new WaitForSeconds(6);
        }
    }

	public void BotonClick(int Id)
	{
		// Buttons are ignored while help or credits are open, that is while ViendoOption is not 0.
		if (ViendoOption == 0)
		{
			switch (Id)
			{
				case 0:
					SonarBoton = false;
					GetComponent<Animator>().SetBool("ShowMenu2", true);
					StartCoroutine(DarFoco2(true));
					break;
				// Ids 2 and 3 step the saved wave up or down within 0..29 and save it at once; for
				// example Oleada 29 plus one is clamped back to 29 and the label reads "Wave 30".
				// Both also enable Continue, even if Awake disabled it.
				case 2:
					Oleada += 1;
					if (Oleada > 29)
					{
						Oleada = 29;
					}
					botonContinuar.GetComponentInChildren<Text>().text = "Wave " + (Oleada + 1).ToString();
					PlayerPrefs.SetInt("Oleada", Oleada);
					PlayerPrefs.Save();
					botonContinuar.interactable = true;
					botonContinuar.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 190/255.0f);
					break;
				case 3:
					Oleada -= 1;
					if (Oleada < 0)
					{
						Oleada = 0;
					}
					botonContinuar.GetComponentInChildren<Text>().text = "Wave " + (Oleada + 1).ToString();
					PlayerPrefs.SetInt("Oleada", Oleada);
					PlayerPrefs.Save();
					botonContinuar.interactable = true;
					botonContinuar.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 190/255.0f);
					break;
				case 4:
					// Only counted while Menu2 is hidden; from the seventh press on, Trampas is
					// set active again on every press.
					if (!Menu2.activeInHierarchy)
					{
						TrampaYa++;
						if (TrampaYa >= 7)
						{
							Trampas.SetActive(true);
						}
					}
					break;
				case 5:
					ViendoOption = 1;
					// Turning the panel off before swapping the sprite and on again reactivates
					// it, so its Animator starts over after an earlier "Hide".
					HelpCredit.SetActive(false);
					if (Español)
						HelpCredit.GetComponent<Image>().sprite = Ayuda1_es;
					else
						HelpCredit.GetComponent<Image>().sprite = Ayuda1;
					HelpCredit.SetActive(true);
					break;
				case 6:
					ViendoOption = 2;
					HelpCredit.SetActive(false);
					if (Español)
						HelpCredit.GetComponent<Image>().sprite = Creditos_es;
					else
						HelpCredit.GetComponent<Image>().sprite = Creditos;
					HelpCredit.SetActive(true);
					break;
				// Ids 1, 7, 8 and 9 start a game through Comenzar, which chooses the scene by the
				// same id.
				case 1:
				case 7:
				case 8:
				case 9:
					StartCoroutine(Comenzar(Id));
					break;
				case 10:
					SonarBoton = false;
					GetComponent<Animator>().SetBool("ShowMenu3", true);
					StartCoroutine(DarFoco3(true));
					break;
				// Ids 11 and 12 flip an option toggle and save it immediately; the music toggle
				// also starts or stops the music right away.
				case 11:
					TogleScreenShot.isOn = !TogleScreenShot.isOn;
					PlayerPrefs.SetInt("ScreenShots", TogleScreenShot.isOn ? 1 : 0);
					PlayerPrefs.Save();
					break;
				case 12:
					TogleMusica.isOn = !TogleMusica.isOn;
					if (TogleMusica.isOn)
						miAudio1.Play();
					else
						miAudio1.Stop();
					PlayerPrefs.SetInt("MusicaOn", TogleMusica.isOn ? 1 : 0);
					PlayerPrefs.Save();
					break;
			}
		}
	}

	public void BotonSonido()
	{
		// Plays the button sound only while SonarBoton is true.
		if (SonarBoton)
		{
			miAudio2.Play();
		}
	}

	IEnumerator DarFoco2(bool EsMenu2)
	{
		// Selection moves 0.1 s after the Animator flag changes; true focuses Menu2's child 1,
		// false returns focus to botonNuevo.
		yield return new WaitForSeconds(0.1f);
		if (EsMenu2)
			EventSystem.current.SetSelectedGameObject(Menu2.transform.GetChild(1).gameObject);
		else
			EventSystem.current.SetSelectedGameObject(botonNuevo);
	}

	IEnumerator DarFoco3(bool EsMenu3)
	{
		// Same pattern for Menu3: true focuses its child 1, false returns focus to botonOpciones.
		yield return new WaitForSeconds(0.1f);
		if (EsMenu3)
			EventSystem.current.SetSelectedGameObject(Menu3.transform.GetChild(1).gameObject);
		else
			EventSystem.current.SetSelectedGameObject(botonOpciones);
	}

	IEnumerator Comenzar(int Id)
	{
		// The music fade and the fade overlay run together; the scene loads after one second
		// however far the fade has got.
		StartCoroutine(BajarVolumenPocoAPoco());
		FadeMenu.SetActive(true);
		yield return new WaitForSeconds(1);
		switch (Id)
		{
			// Saved progress is kept; after survival the campaign's own difficulty comes back.
			case 1:
				if (PlayerPrefs.GetInt("Survive", 0) == 1)
				{
					PlayerPrefs.SetInt("Dificultad", PlayerPrefs.GetInt("DificultadCampaña", 1));
				}
				PlayerPrefs.SetInt("Survive", 0);
				PlayerPrefs.Save();
				SceneManager.LoadScene("Main");
				break;
			// Id 7 clears progress, score, trophy flags T0 to T11 and the other game keys, sets
			// Dificultad 1 and starts from the Intro scene.
			case 7:
				//Reseteo todo lo necesario
				PlayerPrefs.SetInt("Oleada", 0);
				PlayerPrefs.SetInt("Puntos", 0);
				PlayerPrefs.SetInt("Muerto", 0);
				PlayerPrefs.SetInt("Musica", 0);
				PlayerPrefs.SetInt("PowerHelp", 0);
				PlayerPrefs.SetInt("Dificultad", 1);
				PlayerPrefs.SetInt("Survive", 0);
				PlayerPrefs.SetInt("R2d2", 0);
				PlayerPrefs.SetInt("T0", 0);
				PlayerPrefs.SetInt("T1", 0);
				PlayerPrefs.SetInt("T2", 0);
				PlayerPrefs.SetInt("T3", 0);
				PlayerPrefs.SetInt("T4", 0);
				PlayerPrefs.SetInt("T5", 0);
				PlayerPrefs.SetInt("T6", 0);
				PlayerPrefs.SetInt("T7", 0);
				PlayerPrefs.SetInt("T8", 0);
				PlayerPrefs.SetInt("T9", 0);
				PlayerPrefs.SetInt("T10", 0);
				PlayerPrefs.SetInt("T11", 0);
				PlayerPrefs.SetInt("Deathstar", 0);
				PlayerPrefs.Save();
				SceneManager.LoadScene("Intro");
				break;
			// Id 8 performs the same reset but sets Dificultad 2.
			case 8:
				PlayerPrefs.SetInt("Oleada", 0);
				PlayerPrefs.SetInt("Puntos", 0);
				PlayerPrefs.SetInt("Muerto", 0);
				PlayerPrefs.SetInt("Musica", 0);
				PlayerPrefs.SetInt("PowerHelp", 0);
				PlayerPrefs.SetInt("Dificultad", 2);
				PlayerPrefs.SetInt("Survive", 0);
				PlayerPrefs.SetInt("R2d2", 0);
				PlayerPrefs.SetInt("T0", 0);
				PlayerPrefs.SetInt("T1", 0);
				PlayerPrefs.SetInt("T2", 0);
				PlayerPrefs.SetInt("T3", 0);
				PlayerPrefs.SetInt("T4", 0);
				PlayerPrefs.SetInt("T5", 0);
				PlayerPrefs.SetInt("T6", 0);
				PlayerPrefs.SetInt("T7", 0);
				PlayerPrefs.SetInt("T8", 0);
				PlayerPrefs.SetInt("T9", 0);
				PlayerPrefs.SetInt("T10", 0);
				PlayerPrefs.SetInt("T11", 0);
				PlayerPrefs.SetInt("Deathstar", 0);
				PlayerPrefs.Save();
				SceneManager.LoadScene("Intro");
				break;
			// Survival plays at Dificultad 2 and keeps the campaign's own aside, so a saved
			// campaign can still be continued afterwards.
			case 9:
				if (PlayerPrefs.GetInt("Survive", 0) == 0)
				{
					PlayerPrefs.SetInt("DificultadCampaña", PlayerPrefs.GetInt("Dificultad", 1));
				}
				PlayerPrefs.SetInt("Deathstar", 0);
				PlayerPrefs.SetInt("Dificultad", 2);
				PlayerPrefs.SetInt("Survive", 1);
				PlayerPrefs.Save();
				SceneManager.LoadScene("Surviver");
				break;
		}
	}

	IEnumerator BajarVolumenPocoAPoco()
    {
        // Lowers the volume by 0.005 per frame, so from 1.0 it needs 200 frames, about 3.3 seconds
        // at 60 fps, longer than the one-second wait in Comenzar.
        while (miAudio1.volume > 0)
        {
            miAudio1.volume -= 0.005f;
            yield return null;
        }
    }
}
