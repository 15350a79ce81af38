/*
 * Plays a narrated, subtitled intro and then loads the "Main" scene. Start sets the language and
 * the music switch, then launches SecuenciaIntroduccion. That coroutine runs each caption in
 * order: it sets the text, shows it, plays the next vocesGlados clip and waits for it to end.
 * Along the way it turns scene props on and off. Twice it hands control to IntroduccionNave and
 * waits until Update sees the player move the ship and then shoot. Joystick button 1 skips at any
 * time by fading the voice and loading "Main".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Introduccion : MonoBehaviour {
	/// <summary>
	/// The three sources are split by role: index 0 for effects, 1 for narration, 2 for music.
	/// </summary>
	AudioSource miAudio1,miAudioVoz,miAudioMusica;
	public Text txtGuion,txtSaltar;
	public GameObject Pollo,Remakes,FreeAssets,Nave,FondoFade,Estrellas,FadeOut;
	/// <summary>
	/// Latches that Update sets once the player has moved and has fired; the sequence coroutine
	/// polls them to continue past the two interactive steps.
	/// </summary>
	bool ContinuarMover,ContinuarDisparar;
	public AudioClip sonidoRemakeHide,sonidoNaveEnciendeMotores;
	public AudioClip[] vocesGlados;
	/// <summary>
	/// Stays false unless the system language is Spanish, so English captions are the default.
	/// </summary>
	bool Español;
	
	public void Awake(){
		// Relies on the order of the AudioSource components on this object; with fewer than three,
		// indexing throws here.
		miAudio1=GetComponents<AudioSource>()[0];
		miAudioVoz=GetComponents<AudioSource>()[1];
		miAudioMusica=GetComponents<AudioSource>()[2];
	}
	void Start () {
		if(Application.systemLanguage==SystemLanguage.Spanish){
			Español=true;
			txtSaltar.text="Saltar";
		}
		// A missing key reads as 1, so music is on by default; any other stored value disables the
		// music source.
		miAudioMusica.enabled=PlayerPrefs.GetInt("MusicaOn",1)==1?true:false;
		StartCoroutine(SecuenciaIntroduccion());
	}
	
	// Update is called once per frame
	void Update () {
		if(!ContinuarMover){
			// Movement counts as done only after control is granted and the ship has left
			// (0,1,-1), the point FixedUpdate steers it to while movement is locked. Once set, the
			// flag is never cleared.
			if(Nave.GetComponent<IntroduccionNave>().SePuedeMover){if(Nave.transform.localPosition!=new Vector3(0,1,-1)){ContinuarMover=true;}}
		}
		if(!ContinuarDisparar){
			// Shooting counts as done on the first shot fired after firing is enabled.
			if(Nave.GetComponent<IntroduccionNave>().SePuedeDisparar){if(Nave.GetComponent<IntroduccionNave>().DisparosRealizados>0){ContinuarDisparar=true;}}
		}
		
		// The intro coroutine is not stopped here; it keeps running during the one-second fade
		// until the scene load replaces it. Each extra press starts another pair of coroutines.
		if(Input.GetKeyDown(KeyCode.Joystick1Button1)){StartCoroutine(BajarVolumenPocoAPoco());StartCoroutine(Saltar());}
	}
	
	/// <summary>
	/// Starts the fade-out animation and waits one second so it can finish before switching scenes.
	/// </summary>
	IEnumerator Saltar(){
		FadeOut.GetComponent<Animator>().SetBool("Fade",true);
		yield return new WaitForSeconds(1);
		SceneManager.LoadScene("Main");
	}
	
	/// <summary>
	/// Lowers the narration volume by 0.02 each frame. From full volume 1.0 this takes about 50
	/// frames, and the loop ends once the volume reaches 0 or below.
	/// </summary>
	IEnumerator BajarVolumenPocoAPoco(){
		while(miAudioVoz.volume>0f){
			miAudioVoz.volume-=0.02f;yield return null;
		}
	}
	
	/// <summary>
	/// Every caption follows the same steps: set the text by language, show it, assign clip n and
	/// play it, poll isPlaying each frame, hide it, then pause briefly. The clip indices run from 0
	/// to 18, so vocesGlados needs at least 19 entries.
	/// </summary>
	IEnumerator SecuenciaIntroduccion(){
		Animator Guion=txtGuion.GetComponent<Animator>();
		yield return new WaitForSeconds(2);
		
		if(Español){txtGuion.text="Hola amigos,\nles voy a contar la historia de cómo surgió este juego";}else{txtGuion.text="Hello friends, I am going to tell\nyou the story of how this game came about";}
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[0];miAudioVoz.Play();
		// The wait works by polling; if the source is not playing, for example because no clip is
		// assigned, the sequence moves on in the next frame.
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.2f);

		if(Español){txtGuion.text="Todo comenzó con el deseo de hacer algo nuevo,\npero no había ninguna idea nueva con la que trabajar...";}else{txtGuion.text="It all started with the desire to do something new,\nbut there was no new idea to work with";}
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[1];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.2f);
		
		if(Español){txtGuion.text="Necesitábamos cualquier idea,\npor simple o pequeña que fuese";}else{txtGuion.text="We needed any idea,\nno matter how small or simple";}
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[2];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.2f);
		
		if(Español){txtGuion.text="¿Tal vez un nuevo juego con el Pollo de siempre?";}else{txtGuion.text="Maybe a new game with the old Chicken?";}
		// The chicken appears 0.5 s after its caption, and the voice line starts only after that.
		Guion.SetBool("Show",true);yield return new WaitForSeconds(0.5f);Pollo.SetActive(true);		
		miAudioVoz.clip=vocesGlados[3];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="no... ya habían demasiados juegos de pollos";}else{txtGuion.text="no... there were already too many chicken games";}
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[4];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		// The effects source plays whatever clip it was given in the inspector, since none has
		// been assigned in code yet. The death animation then gets one second before the chicken
		// is hidden.
		Guion.SetBool("Show",false);miAudio1.Play();Pollo.GetComponent<Animator>().SetBool("PolloMuere",true);yield return new WaitForSeconds(1);Pollo.SetActive(false);
		
		if(Español){txtGuion.text="¿Que tal otro remake de un clásico?";}else{txtGuion.text="How about another remake of a classic?";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[5];miAudioVoz.Play();yield return new WaitForSeconds(0.5f);Remakes.SetActive(true);		
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="No... demasiado familiar y demasiado trabajo";}else{txtGuion.text="No... too familiar and too much work";}
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[6];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		// The hide sound plays twice, 0.25 s apart, and the remakes prop is disabled after another
		// second.
		Guion.SetBool("Show",false);miAudio1.clip=sonidoRemakeHide;miAudio1.Play();Remakes.GetComponent<Animator>().SetBool("OcultaRemake",true);yield return new WaitForSeconds(0.25f);miAudio1.Play();yield return new WaitForSeconds(1);Remakes.SetActive(false);

		if(Español){txtGuion.text="Mejor algo sencillo, como: un shoot 'em up con naves espaciales";}else{txtGuion.text="Better something simpler, like: a shoot 'em up with spaceships";}						
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[7];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Perfecto, esa idea no sería complicada...\ny sería muy divertido de hacer";}else{txtGuion.text="Perfect, that idea wouldn't be complicated...\nand it would be a lot of fun to do";}						
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[8];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Empezamos por crear los Assets con Blender\ny tomar algunos otros gratis de la tienda";}else{txtGuion.text="We start by creating the Assets with Blender\nand taking some others for free from the store";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[9];miAudioVoz.Play();yield return new WaitForSeconds(0.5f);FreeAssets.SetActive(true);
		while(miAudioVoz.isPlaying){yield return null;}Guion.SetBool("Show",false);FreeAssets.GetComponent<Animator>().SetBool("FreeAssetHide",true);
		yield return new WaitForSeconds(1);FreeAssets.SetActive(false);
		if(Español){txtGuion.text="Primero agregamos un fondo";}else{txtGuion.text="First we add a background";}		
		// Calls ResetearPosicion on the static MoverFondo.instancia, so a MoverFondo must exist in
		// the scene by this point.
		Guion.SetBool("Show",true);MoverFondo.instancia.ResetearPosicion();FondoFade.GetComponent<Animator>().SetBool("FadeOut",true);miAudioVoz.clip=vocesGlados[10];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Después algunas estrellas también";}else{txtGuion.text="Then some stars too";}						
		Guion.SetBool("Show",true);Estrellas.SetActive(true);miAudioVoz.clip=vocesGlados[11];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Una vez teníamos listo el fondo\naparecería la nave espacial para el jugador";}else{txtGuion.text="Once we had the background ready,\nthe spaceship would appear for the player";}		
		// The ship is activated 3 s into this voice line. Until then its FixedUpdate does not run.
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[12];miAudioVoz.Play();yield return new WaitForSeconds(3);Nave.SetActive(true);
		while(miAudioVoz.isPlaying){yield return null;}
		// From here on the engine clip replaces the effects source's clip.
		Guion.SetBool("Show",false);miAudio1.clip=sonidoNaveEnciendeMotores;miAudio1.Play();yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Encendimos el motor y los Sticks servirían\npara mover la nave espacial";}else{txtGuion.text="We started the engine and the Sticks would serve\nto move the spaceship";}		
		// Enables the ship's first child and sets SePuedeMover, which switches its FixedUpdate
		// from homing to stick control.
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[13];miAudioVoz.Play();yield return new WaitForSeconds(0.5f);Nave.transform.GetChild(0).gameObject.SetActive(true);Nave.GetComponent<IntroduccionNave>().SePuedeMover=true;
		while(miAudioVoz.isPlaying){yield return null;}while(!ContinuarMover){yield return null;}yield return new WaitForSeconds(1);
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="L o R se usaría para disparar y matar los enemigos";}else{txtGuion.text="L or R would be used to shoot and kill enemies";}		
		// Firing is enabled while the caption is still playing, so shots fired during the voice
		// line already count toward the check below.
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[14];miAudioVoz.Play();Nave.GetComponent<IntroduccionNave>().SePuedeDisparar=true;
		while(miAudioVoz.isPlaying){yield return null;}while(!ContinuarDisparar){yield return null;}yield return new WaitForSeconds(1);
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Muy bien, ya con todo expuesto podíamos empezar a jugar";}else{txtGuion.text="Very well, with everything on display we could start playing";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[15];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Aunque aún quedaba un secreto muy importante por mostrar";}else{txtGuion.text="Although there was still a very important secret to show";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[16];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Pero creo que es mejor que lo descubras tu mismo cuando inicies el juego";}else{txtGuion.text="But I think you better find out for yourself when you start the game";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[17];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		if(Español){txtGuion.text="Es una sorpresa";}else{txtGuion.text="It's a surprise";}		
		Guion.SetBool("Show",true);miAudioVoz.clip=vocesGlados[18];miAudioVoz.Play();
		while(miAudioVoz.isPlaying){yield return null;}
		Guion.SetBool("Show",false);yield return new WaitForSeconds(0.5f);
		// Ends the same way as Saltar: fade out, wait one second, load "Main".
		FadeOut.GetComponent<Animator>().SetBool("Fade",true);yield return new WaitForSeconds(1);
		SceneManager.LoadScene("Main");
	}
}
