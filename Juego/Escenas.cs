/*
 * Builds every scene of the game from code. Registrar hands Motor one builder per scene name, and
 * each builder creates that scene's objects, attaches the game's components and fills their public
 * fields with child objects, named clips, sprites, materials and prefabs. Small helpers make
 * objects, texts, buttons, toggles, colliders and sound sources. Shots, effects and enemies pass
 * through Motor.Prefab, and the scripts are given what it returns. Main and Surviver share one
 * builder that differs only in the flag given to Controlador. Where animation clips would play, an
 * Animacion component runs a lambda on each Update that reads Animator flags or a timer and shows,
 * hides or calls into the scripts.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene builders: the game's own classes on GameObjects, wired as the scripts expect. Art is
/// a blank placeholder named after the field it fills.
/// </summary>
public static class Escenas
{
	/// <summary>
	/// Name of the scene Programa.Main loads when it is given no argument.
	/// </summary>
	public const string Primera = "Splash";

	/// <summary>
	/// Must run before any scene is loaded by name; the Programa constructor calls it before
	/// Iniciar. The two game entries wrap ConstruirJuego in lambdas so each passes its own surviver
	/// flag.
	/// </summary>
	public static void Registrar()
	{
		Motor.RegistrarEscena(Primera, ConstruirSplash);
		Motor.RegistrarEscena("Menu", ConstruirMenu);
		Motor.RegistrarEscena("Intro", ConstruirIntro);
		Motor.RegistrarEscena("Main", () => ConstruirJuego(false));
		Motor.RegistrarEscena("Surviver", () => ConstruirJuego(true));
	}

	// ---- Piezas ----

	static GameObject Nuevo(string nombre, GameObject padre = null, bool activo = true, string tag = null)
	{
		// With only a name this gives an active root object with the default tag; padre, tag and
		// activo are applied in that order, so an object built inactive is already parented and
		// tagged.
		var go = new GameObject(nombre);
		if (padre != null) go.transform.SetParent(padre.transform);
		if (tag != null) go.tag = tag;
		if (!activo) go.SetActive(false);
		return go;
	}
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	/// <summary>
	/// largo defaults to 1; the music clips below pass 60 or 30.
	/// </summary>
	static AudioClip Clip(string nombre, float largo = 1f) { return new AudioClip(nombre, largo); }
	static AudioClip[] Clips(string nombre, int cantidad)
	{
		// Names get a zero-based index suffix, so Clips("vozDaño", 4) makes vozDaño0 to vozDaño3;
		// a cantidad of 0 gives an empty array and a negative one throws OverflowException at the
		// allocation.
		var lista = new AudioClip[cantidad];
		for (int i = 0; i < cantidad; i++) lista[i] = Clip(nombre + i);
		return lista;
	}
	static Sprite Imagen(string nombre) { return new Sprite { name = nombre }; }
	static Sprite[] Imagenes(string nombre, int cantidad)
	{
		// Same naming as Clips: Imagenes("Trofeo", 7) gives sprites Trofeo0 to Trofeo6.
		var lista = new Sprite[cantidad];
		for (int i = 0; i < cantidad; i++) lista[i] = Imagen(nombre + i);
		return lista;
	}
	static Material Mat(string nombre) { return new Material { name = nombre }; }
	static AudioSource Audio(GameObject go, AudioClip clip = null)
	{
		// Each call adds one more AudioSource, so repeated calls give one object several sources;
		// a null clip leaves a source with no clip.
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}
	static Text Texto(string nombre, GameObject padre, string texto = "", bool activo = true)
	{
		// The text lives on its own child object named nombre; Programa prints texts under that
		// object's name, and an empty texto is not printed.
		Text t = Nuevo(nombre, padre, activo).AddComponent<Text>();
		t.text = texto;
		return t;
	}
	static GameObject Boton(string nombre, GameObject padre, string etiqueta, UnityAction accion)
	{
		// The Image and Button sit on the button object and the label on a child named Text. The
		// Programa click command finds buttons by this object name; when two active objects share
		// a name it reaches the first one Motor.Objetos yields.
		GameObject go = Nuevo(nombre, padre);
		go.AddComponent<Image>();
		go.AddComponent<Button>().onClick.AddListener(accion);
		Texto("Text", go, etiqueta);
		return go;
	}
	static Toggle Interruptor(GameObject boton)
	{
		// The Toggle sits on a child named Toggle under the button, not on the button itself, and
		// is returned for the script field that holds it.
		return Nuevo("Toggle", boton).AddComponent<Toggle>();
	}
	static T Colision<T>(GameObject go, float radio) where T : Collider, new()
	{
		// radius is set through the Collider constraint, so the MeshCollider and CapsuleCollider
		// calls also pass a radius.
		T c = go.AddComponent<T>();
		c.radius = radio;
		return c;
	}
	// What an animation does, run by the start.
	static void Animar(GameObject go, Action cada)
	{
		// Each call adds another Animacion, so the lambda's captured locals, such as timers and
		// flags, live as long as that component.
		go.AddComponent<Animacion>().Accion = cada;
	}
	static void Mostrar(GameObject go, bool valor)
	{
		// SetActive runs only on a real change, so the per-Update lambdas can call this every time
		// with the same value and nothing happens.
		if (go.activeSelf != valor) go.SetActive(valor);
	}

	// ---- Splash ----

	static void ConstruirSplash()
	{
		GameObject canvas = Nuevo("Canvas");
		// Fade starts inactive; IntroBeltezaGames receives only the reference.
		GameObject fade = Nuevo("Fade", canvas, false);
		GameObject presenta = Nuevo("Presenta", canvas);
		presenta.AddComponent<Text>();
		IntroBeltezaGames intro = presenta.AddComponent<IntroBeltezaGames>();
		intro.Fade = fade;
		// The splash animation calls Comezar when it ends.
		float t = 0;
		// After 3 seconds of summed deltaTime, t is set to float.MinValue so adding further deltas
		// never brings it back to 3 and Comezar runs only once.
		Animar(canvas, () => { t += Time.deltaTime; if (t >= 3f) { t = float.MinValue; intro.Comezar(); } });
	}

	// ---- Menu ----

	static void ConstruirMenu()
	{
		// Kept so firstSelectedGameObject can point at the New button once that exists.
		EventSystem es = Nuevo("EventSystem").AddComponent<EventSystem>();
		GameObject canvas = Nuevo("Canvas");
		GameObject objMenu = Nuevo("Menu", canvas);
		Menu m = objMenu.AddComponent<Menu>();
		// Two sources on the menu object: the looping music first, then the button sound. anim is
		// the Animator whose ShowMenu2 and ShowMenu3 flags the lambda below reads.
		Audio(objMenu, Clip("musicaMenu", 60f)).loop = true;
		Audio(objMenu, Clip("sonidoBoton"));
		Animator anim = objMenu.AddComponent<Animator>();

		m.txtTips = Texto("Tips", canvas);
		// Adds Botones with the shared tips text and returns the same object, so it can wrap a
		// Boton call inline.
		GameObject ConTip(GameObject b) { b.AddComponent<Botones>().txtTips = m.txtTips; return b; }

		// Each button passes its own code to m.BotonClick: 0 New, 1 Continue, 10 Options, 5 Help,
		// 6 Credits. Only botonContinuar is stored as its Button component; the others are stored
		// as GameObjects.
		m.botonNuevo = ConTip(Boton("ButtonNuevo", canvas, "New", () => m.BotonClick(0)));
		m.botonContinuar = ConTip(Boton("ButtonContinuar", canvas, "Continue", () => m.BotonClick(1))).GetComponent<Button>();
		m.botonOpciones = ConTip(Boton("ButtonOpciones", canvas, "Options", () => m.BotonClick(10)));
		m.botonHelp = ConTip(Boton("ButtonHelp", canvas, "Help", () => m.BotonClick(5)));
		m.botonCreditos = ConTip(Boton("ButtonCreditos", canvas, "Credits", () => m.BotonClick(6)));
		// The logo button sends code 4, gets no tip and is not stored on the menu.
		Boton("ButtonLogo", canvas, "Logo", () => m.BotonClick(4));

		// Trampas starts hidden; its + and - buttons send codes 2 and 3 and have no tips.
		m.Trampas = Nuevo("Trampas", canvas, false);
		Boton("ButtonMas", m.Trampas, "+", () => m.BotonClick(2));
		Boton("ButtonMenos", m.Trampas, "-", () => m.BotonClick(3));

		// Menu2 holds the campaign choices, with codes 7 Normal, 8 Easy and 9 Survival; it starts
		// hidden and the lambda below shows it from the ShowMenu2 flag.
		m.Menu2 = Nuevo("Menu2", canvas, false);
		Texto("Titulo", m.Menu2, "Campaign");
		ConTip(Boton("ButtonNormal", m.Menu2, "Normal", () => m.BotonClick(7)));
		ConTip(Boton("ButtonFacil", m.Menu2, "Easy", () => m.BotonClick(8)));
		Texto("Modo", m.Menu2, "\nMode");
		GameObject survive = ConTip(Boton("ButtonSurvive", m.Menu2, "Survival", () => m.BotonClick(9)));
		// Survival starts non-interactable; the Bloqueado text is a child of that button, so it is
		// shown and hidden with it.
		survive.GetComponent<Button>().interactable = false;
		Texto("Bloqueado", survive, "Unlocks when you beat the game");

		m.Menu3 = Nuevo("Menu3", canvas, false);
		Texto("Titulo", m.Menu3, "Options");
		// Options submenu codes: 11 Screenshots and 12 Music; each Toggle is a child of its button
		// and stored on the menu.
		m.TogleScreenShot = Interruptor(ConTip(Boton("ButtonScreenShot", m.Menu3, "Screenshots", () => m.BotonClick(11))));
		m.TogleMusica = Interruptor(ConTip(Boton("ButtonMusica", m.Menu3, "Music", () => m.BotonClick(12))));

		m.FadeMenu = Nuevo("FadeMenu", canvas, false);
		// The help and credits panel has its own Animator, read below for its Hide flag; its six
		// sprites come in an English set and an _es set.
		m.HelpCredit = Nuevo("HelpCredit", canvas, false);
		m.HelpCredit.AddComponent<Image>();
		Animator animAyuda = m.HelpCredit.AddComponent<Animator>();
		Texto("Cerrar", m.HelpCredit, "close");
		m.Ayuda1 = Imagen("Ayuda1"); m.Ayuda2 = Imagen("Ayuda2"); m.Creditos = Imagen("Creditos");
		m.Ayuda1_es = Imagen("Ayuda1_es"); m.Ayuda2_es = Imagen("Ayuda2_es"); m.Creditos_es = Imagen("Creditos_es");

		es.firstSelectedGameObject = m.botonNuevo;

		// The menu animations: the flags show the submenus; Hide closes the help panel.
		GameObject menu2 = m.Menu2, menu3 = m.Menu3, ayuda = m.HelpCredit;
		Animar(canvas, () =>
		{
			Mostrar(menu2, anim.GetBool("ShowMenu2"));
			Mostrar(menu3, anim.GetBool("ShowMenu3"));
			// Hide is cleared before the panel is turned off; if it were left set, the panel would
			// close again on the first Update after it is reopened.
			if (ayuda.activeSelf && animAyuda.GetBool("Hide"))
			{
				animAyuda.SetBool("Hide", false);
				ayuda.SetActive(false);
			}
		});
	}

	// ---- Intro ----

	static void ConstruirIntro()
	{
		GameObject fondo = Nuevo("Fondo");
		// The intro background gets a MoverFondo with no Fondo2, unlike the game scene.
		fondo.AddComponent<MeshRenderer>().material = Mat("Fondo");
		fondo.AddComponent<MoverFondo>();

		GameObject canvas = Nuevo("Canvas");
		GameObject obj = Nuevo("Introduccion");
		Introduccion intro = obj.AddComponent<Introduccion>();
		// Three sources on the intro object, in this order: the chicken sound, one with no clip,
		// and the music.
		Audio(obj, Clip("sonidoPolloMuere"));
		Audio(obj);
		// The music loops from the scene's start, unless Introduccion.Start switched it off.
		AudioSource musica = Audio(obj, Clip("musicaIntro", 60f));
		musica.loop = true;
		bool empezada = false;
		// empezada makes Play run only on the first Update of this Animacion, not on every frame.
		Animar(obj, () => { if (!empezada) { empezada = true; musica.Play(); } });
		intro.txtGuion = Texto("Guion", canvas);
		intro.txtGuion.gameObject.AddComponent<Animator>();
		intro.txtSaltar = Texto("Saltar", canvas, "Skip");
		// Pollo, Remakes, FreeAssets and Estrellas are inactive root objects; FondoFade and
		// FadeOut are active under the canvas.
		intro.Pollo = Nuevo("Pollo", null, false);
		intro.Remakes = Nuevo("Remakes", null, false);
		intro.FreeAssets = Nuevo("FreeAssets", null, false);
		intro.FondoFade = Nuevo("FondoFade", canvas);
		intro.Estrellas = Nuevo("Estrellas", null, false);
		intro.FadeOut = Nuevo("FadeOut", canvas);
		// Each of these gets an Animator; Estrellas does not.
		foreach (GameObject go in new[] { intro.Pollo, intro.Remakes, intro.FreeAssets, intro.FondoFade, intro.FadeOut })
			go.AddComponent<Animator>();
		intro.sonidoRemakeHide = Clip("sonidoRemakeHide");
		intro.sonidoNaveEnciendeMotores = Clip("sonidoNaveEnciendeMotores");
		// Nineteen voice clips, vozIntro0 to vozIntro18.
		intro.vocesGlados = Clips("vozIntro", 19);

		// The ship is tagged Player, starts inactive at (0, 1, -6) and builds its own copy of the
		// player shot prefab with DisparoJugador.
		GameObject nave = Nuevo("Nave", null, false, "Player");
		nave.transform.position = V(0, 1, -6);
		IntroduccionNave n = nave.AddComponent<IntroduccionNave>();
		nave.AddComponent<Rigidbody>();
		Audio(nave);
		// Its Motor child starts off, unlike the players' Motor children in the game scene.
		Nuevo("Motor", nave, false);
		n.Arma = Nuevo("Arma", nave).transform;
		n.Disparo = DisparoJugador();
		n.sonidoDisparo = Clip("sonidoDisparo");
		intro.Nave = nave;
	}

	// ---- Main y Surviver ----

	static GameObject FX(string nombre, float duracion)
	{
		// The root and its Chispas child each get a ParticleSystem, the child with half the
		// duration: FX("FXHit", 0.5f) gives 0.5 and 0.25. Callers keep the value Motor.Prefab
		// returns.
		GameObject go = Nuevo(nombre);
		go.AddComponent<ParticleSystem>().duration = duracion;
		go.AddComponent<CFX_AutoDestructShuriken>();
		go.AddComponent<CFX_ShurikenThreadFix>();
		Nuevo("Chispas", go).AddComponent<ParticleSystem>().duration = duracion / 2;
		return Motor.Prefab(go);
	}

	static GameObject Proyectil(string nombre, string tag, float radio)
	{
		// Gives the name, a tag, a Rigidbody and a sphere collider of radio; callers add the
		// behaviour and call Motor.Prefab themselves.
		GameObject go = Nuevo(nombre, null, true, tag);
		go.AddComponent<Rigidbody>();
		Colision<SphereCollider>(go, radio);
		return go;
	}

	static GameObject DisparoJugador()
	{
		GameObject go = Proyectil("Disparo", "Disparo", 0.2f);
		// Velocidad 15, whereas the enemy shot below gets -8 and the boss shot 8; no FXHit is set
		// on this one.
		go.AddComponent<Disparo>().Velocidad = 15f;
		return Motor.Prefab(go);
	}

	static GameObject Poder(string tag, GameObject chispas)
	{
		// Name and tag are the same, for example PowerVida. All five power-ups share the chispas
		// effect prefab, and a Particulas child carries a 10 s ParticleSystem and a Light.
		GameObject go = Proyectil(tag, tag, 0.5f);
		go.AddComponent<Poderes>().FXChispas = chispas;
		Audio(go, Clip("sonidoPoder"));
		GameObject particulas = Nuevo("Particulas", go);
		particulas.AddComponent<ParticleSystem>().duration = 10f;
		particulas.AddComponent<Light>();
		return Motor.Prefab(go);
	}

	static GameObject Jugador(string nombre, bool izquierdo, GameObject hud, Prefabs p)
	{
		GameObject go = Nuevo(nombre, null, true, "Player");
		// The left player stands at x -4 and the right one at x 4, both at y 1 and z -2.
		go.transform.position = V(izquierdo ? -4f : 4f, 1, -2);
		Player j = go.AddComponent<Player>();
		go.AddComponent<Rigidbody>();
		Audio(go, Clip("sonidoGolpe"));
		Colision<MeshCollider>(go, 0.5f);
		// The shield's collider, off until a shield is picked up.
		Colision<SphereCollider>(go, 1.2f).enabled = false;
		Nuevo("Motor", go);
		j.Arma = Nuevo("Arma", go).transform;
		GameObject escudo = Nuevo("Escudo", go, false);
		Nuevo("Brillo", escudo);
		Nuevo("Burbuja", escudo);

		// HUD objects get a P1 or P2 suffix from the side, for example VidaP1, EscudoP2 and
		// MisilesP1; all sit directly on the HUD except Misiles, which goes under the weapon icon.
		string n = izquierdo ? "P1" : "P2";
		j.miVida = Nuevo("Vida" + n, hud).AddComponent<Slider>();
		// The health slider starts full at 10 of 10.
		j.miVida.maxValue = 10;
		j.miVida.value = 10;
		j.PowerUpEscudoIcon = Nuevo("Escudo" + n, hud);
		// Both power-up icons start with an empty fill (fillAmount 0) next to an Icono image.
		Nuevo("Relleno", j.PowerUpEscudoIcon).AddComponent<Image>().fillAmount = 0;
		Nuevo("Icono", j.PowerUpEscudoIcon).AddComponent<Image>();
		j.PowerUpArmaIcon = Nuevo("Arma" + n, hud);
		Nuevo("Relleno", j.PowerUpArmaIcon).AddComponent<Image>().fillAmount = 0;
		Nuevo("Icono", j.PowerUpArmaIcon).AddComponent<Image>();
		Texto("Misiles" + n, j.PowerUpArmaIcon);

		// Both players share the same prefab objects from p, built once per game scene.
		j.Disparo = p.Disparo;
		j.Misil = p.Misil;
		j.FXHit = p.FXHit;
		j.FXExplosion = p.FXExplosion;
		j.Demoledor = p.Demoledor;
		j.IconoNormal = Imagen("IconoNormal");
		j.IconoEscudo = Imagen("IconoEscudo");
		j.IconoRafaga = Imagen("IconoRafaga");
		j.PlayerIzquierdo = izquierdo;
		return go;
	}

	/// <summary>
	/// Holds the prefabs built at the top of ConstruirJuego so Jugador takes them in one parameter;
	/// DisparoEnemigo is used only inside ConstruirJuego.
	/// </summary>
	class Prefabs
	{
		public GameObject Disparo, DisparoEnemigo, Misil, FXHit, FXExplosion, Demoledor;
	}

	static void ConstruirJuego(bool surviver)
	{
		Nuevo("EventSystem").AddComponent<EventSystem>();
		var p = new Prefabs();
		// Effects are made first because the shot, enemy and boss prefabs below store them.
		p.FXHit = FX("FXHit", 0.5f);
		p.FXExplosion = FX("FXExplosion", 1f);
		GameObject chispas = FX("FXChispas", 0.5f);
		p.Disparo = DisparoJugador();
		GameObject misil = Proyectil("Misil", "Misil", 0.3f);
		misil.AddComponent<Misil>();
		p.Misil = Motor.Prefab(misil);
		GameObject demoledor = Nuevo("Demoledor", null, true, "Demoledor");
		demoledor.AddComponent<DemoledorRotor>();
		// Four Plasma balls 1.5 units from the centre on +x, -x, +z and -z, each with a 0.4 sphere
		// collider; the rotor itself gets no Rigidbody or collider.
		foreach (Vector3 v in new[] { V(1.5f, 0, 0), V(-1.5f, 0, 0), V(0, 0, 1.5f), V(0, 0, -1.5f) })
		{
			GameObject bola = Nuevo("Plasma", demoledor, true, "Plasma");
			bola.transform.localPosition = v;
			Colision<SphereCollider>(bola, 0.4f);
		}
		p.Demoledor = Motor.Prefab(demoledor);
		GameObject disparoEnemigo = Proyectil("DisparoEnemigo", "DisparoEnemigo", 0.2f);
		Disparo de = disparoEnemigo.AddComponent<Disparo>();
		// The speed is negative, against the player shot's 15, and this shot carries the hit
		// effect.
		de.Velocidad = -8f;
		de.FXHit = p.FXHit;
		p.DisparoEnemigo = Motor.Prefab(disparoEnemigo);

		// The light comes first, so that in photo mode Start resets it before it ends the pause.
		GameObject luz = Nuevo("Luz");
		luz.transform.rotation = Quaternion.Euler(160f, -25f, 0f);
		luz.AddComponent<Light>();
		luz.AddComponent<RotarLuz>();

		// The trophies start before the Controlador, which checks the score trophies in its Start.
		GameObject canvas = Nuevo("Canvas");
		GameObject objTrofeos = Nuevo("Trofeos", canvas);
		Trofeos trofeos = objTrofeos.AddComponent<Trofeos>();
		Animator animTrofeo = objTrofeos.AddComponent<Animator>();
		Audio(objTrofeos, Clip("sonidoTrofeo"));
		GameObject[] piezasTrofeo =
		{
			Texto("Trofeo", objTrofeos, "", false).gameObject,
			Texto("TrofeoTitulo", objTrofeos, "You have earned a trophy!", false).gameObject,
			Nuevo("IconoTrofeo", objTrofeos, false)
		};
		piezasTrofeo[2].AddComponent<Image>();
		// Seven trophy sprites, Trofeo0 to Trofeo6; the three pieces above start inactive.
		trofeos.Imagenes = Imagenes("Trofeo", 7);

		// Controlador y su interfaz
		GameObject objControl = Nuevo("Controlador");
		Controlador c = objControl.AddComponent<Controlador>();
		c.ModoSurviver = surviver;
		// Four sources in this order, the third with no clip; the alarm and the third enemy sound
		// are kept as fields instead of on sources.
		Audio(objControl, Clip("sonidoEnemigo1"));
		Audio(objControl, Clip("sonidoEnemigo2"));
		Audio(objControl);
		Audio(objControl, Clip("sonidoEnemigo4"));
		c.sonidoAlarmaAsteroides = Clip("sonidoAlarma");
		c.sonidoNuevoEnemigo3 = Clip("sonidoEnemigo3");

		c.GameHUD = Nuevo("GameHUD", canvas);
		c.txtOleada = Texto("Oleada", c.GameHUD);
		c.txtPuntos = Texto("Puntos", c.GameHUD);
		Texto("FPS", c.GameHUD).gameObject.AddComponent<_FPS>();

		// txtMensajes is the whole message group as a GameObject; its Text is on the Mensaje
		// child.
		c.txtMensajes = Nuevo("txtMensajes", canvas, false);
		c.txtMensajes.AddComponent<Animator>();
		Nuevo("FondoMensaje", c.txtMensajes).AddComponent<Image>();
		Texto("Mensaje", c.txtMensajes);

		c.VidaBoss = Nuevo("VidaBoss", canvas, false);
		c.VidaBoss.AddComponent<Animator>();
		foreach (string n in new[] { "VidaBoss1", "VidaBoss2" })
		{
			Slider s = Nuevo(n, c.VidaBoss).AddComponent<Slider>();
			// Two boss health bars, each starting full at 55 of 55.
			s.maxValue = 55;
			s.value = 55;
		}
		Texto("Text", Nuevo("NombreBoss", c.VidaBoss), "Final Boss");

		c.txtFinalContra = Nuevo("txtFinalContra", canvas, false);
		c.txtFinalContra.AddComponent<Animator>();
		// Programa prints these line breaks as a literal backslash-n, with the carriage returns
		// dropped.
		Texto("FinalContra", c.txtFinalContra, "Congratulations !\r\n\r\nYou have destroyed the vile Red\r\nHawk and saved the Universe.\r\n\r\nConsider yourself a Hero.");

		// The radio text starts inactive with its first line; VocesRadio gets the same object
		// below, and the end lambda follows animGuion's Show flag only while that Animator is
		// enabled.
		c.txtGuion = Texto("Guion", canvas, "As you can see, the surprise is that you have to play with your brain split in two, good luck", false);
		Animator animGuion = c.txtGuion.gameObject.AddComponent<Animator>();

		c.ModoFotoUI = Nuevo("ModoFotoUI", canvas, false);
		// The English photo-mode sprite is set on the image; the _es one is only stored on the
		// Controlador.
		c.ModoFotoUI.AddComponent<Image>().sprite = Imagen("ModoFotoUI");
		c.ModoFotoUI_es = Imagen("ModoFotoUI_es");

		c.PresentacionEnemigos = Nuevo("PresentacionEnemigos", canvas, false);
		Texto("Enemigo", c.PresentacionEnemigos);
		Texto("Nombre", c.PresentacionEnemigos);
		Nuevo("Foto", c.PresentacionEnemigos).AddComponent<Image>();
		c.FotosEnemigos = Imagenes("FotoEnemigo", 4);

		c.Menu = Nuevo("Menu", canvas, false);
		MenuRetry retry = c.Menu.AddComponent<MenuRetry>();
		c.Menu.AddComponent<Animator>();
		// Retry sends true and Exit false to the same MenuRetry.BotonClick; these buttons get no
		// Botones tips.
		c.BotonRetry = Boton("ButtonRetry", c.Menu, "Retry", () => retry.BotonClick(true));
		Boton("ButtonSalir", c.Menu, "Exit", () => retry.BotonClick(false));
		Nuevo("Marco", c.Menu).AddComponent<Image>();
		Boton("ButtonModoFoto", c.Menu, "Photo Mode", () => retry.BotonModoFoto());

		c.MenuOpciones = Nuevo("MenuOpciones", canvas, false);
		MenuOpciones opciones = c.MenuOpciones.AddComponent<MenuOpciones>();
		Texto("Titulo", c.MenuOpciones, "Options");
		// Screenshots sends true and Music false to BotonOpciones.
		opciones.TogleScreenShot = Interruptor(Boton("ButtonScreenShot", c.MenuOpciones, "Screenshots", () => opciones.BotonOpciones(true)));
		opciones.TogleMusica = Interruptor(Boton("ButtonMusica", c.MenuOpciones, "Music", () => opciones.BotonOpciones(false)));

		// Los jugadores
		c.Player1 = Jugador("Player1", true, c.GameHUD, p).transform;
		c.Player2 = Jugador("Player2", false, c.GameHUD, p).transform;

		// Los enemigos
		GameObject[] poderes =
		{
			Poder("PowerVida", chispas), Poder("PowerEscudo", chispas), Poder("PowerMisiles", chispas),
			Poder("PowerDisparo", chispas), Poder("PowerDestructor", chispas)
		};
		GameObject e1 = Nuevo("Enemigo", null, true, "Enemigo");
		e1.transform.rotation = Quaternion.Euler(-90, 90, 90);
		Enemigo enemigo = e1.AddComponent<Enemigo>();
		Audio(e1, Clip("sonidoImpacto"));
		Colision<MeshCollider>(e1, 0.6f);
		enemigo.Arma = Nuevo("Arma", e1).transform;
		enemigo.Disparo = p.DisparoEnemigo;
		enemigo.FXHit = p.FXHit;
		enemigo.FXExplosion = p.FXExplosion;
		enemigo.PowerUpVida = poderes[0];
		enemigo.PowerUpEscudo = poderes[1];
		enemigo.PowerUpMisiles = poderes[2];
		enemigo.PowerUpDisparo = poderes[3];
		enemigo.PowerUpDemoledor = poderes[4];
		// Enemigos1 is an array holding this one prefab; the other enemy types get single prefab
		// fields.
		c.Enemigos1 = new[] { Motor.Prefab(e1) };

		// This enemy has its own Kamicasi tag and a Rigidbody, and no Arma or shot.
		GameObject e2 = Nuevo("Kamicasi", null, true, "Kamicasi");
		e2.transform.rotation = Quaternion.Euler(90, 0, 0);
		Enemigo2 kamicasi = e2.AddComponent<Enemigo2>();
		e2.AddComponent<Rigidbody>();
		Audio(e2, Clip("sonidoImpacto"));
		Colision<MeshCollider>(e2, 0.6f);
		kamicasi.FXHit = p.FXHit;
		kamicasi.FXExplosion = p.FXExplosion;
		c.Enemigo2 = Motor.Prefab(e2);

		GameObject bomba = Proyectil("Bomba", "MisilEnemigo", 0.3f);
		// No Objetivo is set, so MisilEnemigo.Start sends the bomb along its forward axis at
		// Velocidad, which is -3 here and so points backwards.
		bomba.AddComponent<MisilEnemigo>().Velocidad = -3f;
		GameObject e3 = Nuevo("Bombardero", null, true, "Enemigo");
		e3.transform.rotation = Quaternion.Euler(0, 0, 90);
		Enemigo3 bombardero = e3.AddComponent<Enemigo3>();
		e3.AddComponent<Rigidbody>();
		Audio(e3, Clip("sonidoImpacto"));
		Colision<MeshCollider>(e3, 0.8f);
		bombardero.Arma = Nuevo("Arma", e3).transform;
		bombardero.MisilBomba = Motor.Prefab(bomba);
		bombardero.FXHit = p.FXHit;
		bombardero.FXExplosion = p.FXExplosion;
		c.Enemigo3 = Motor.Prefab(e3);

		GameObject misilEnemigo = Proyectil("MisilEnemigo", "MisilEnemigo", 0.3f);
		// This missile keeps MisilEnemigo's default Velocidad of 5.
		misilEnemigo.AddComponent<MisilEnemigo>();
		GameObject e4 = Nuevo("Pesado", null, true, "Enemigo");
		Enemigo4 pesado = e4.AddComponent<Enemigo4>();
		Audio(e4, Clip("sonidoImpacto"));
		Colision<MeshCollider>(e4, 0.8f);
		pesado.Arma = Nuevo("Arma", e4).transform;
		pesado.MisilEnemigo = Motor.Prefab(misilEnemigo);
		pesado.FXHit = p.FXHit;
		pesado.FXExplosion = p.FXExplosion;
		c.Enemigo4 = Motor.Prefab(e4);

		c.Asteroides = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Names run Asteroide1 to Asteroide3 (i + 1), all with the tag Ateroide as written.
			GameObject a = Nuevo("Asteroide" + (i + 1), null, true, "Ateroide");
			a.AddComponent<Ateroides>().FXExplosion = p.FXExplosion;
			a.AddComponent<Rigidbody>();
			Colision<CapsuleCollider>(a, 0.5f);
			Audio(a, Clip("sonidoAsteroide"));
			Nuevo("Roca", a).AddComponent<MeshRenderer>();
			c.Asteroides[i] = Motor.Prefab(a);
		}

		// The mine uses the tag Minas and gets a 0.4 sphere collider from Proyectil.
		GameObject mina = Proyectil("Mina", "Minas", 0.4f);
		MinasInteligentes minas = mina.AddComponent<MinasInteligentes>();
		Audio(mina, Clip("sonidoRebote"));
		minas.FXHit = p.FXHit;
		minas.FXExplosion = p.FXExplosion;
		c.Minas = Motor.Prefab(mina);

		GameObject objBoss = Nuevo("Boss", null, true, "Boss");
		Boss boss = objBoss.AddComponent<Boss>();
		objBoss.AddComponent<Rigidbody>();
		Audio(objBoss, Clip("sonidoImpactoBoss"));
		Colision<SphereCollider>(objBoss, 1.5f);
		GameObject motor = Nuevo("Motor", objBoss);
		motor.AddComponent<Animator>();
		motor.AddComponent<Light>();
		// The guns fan out from the centre and the wings, leaving lanes under the boss to fire through.
		boss.Armas = new Transform[9];
		for (int i = 0; i < 9; i++)
		{
			Transform arma = Nuevo("Arma" + i, objBoss).transform;
			// Worked through: i 0 gives x -8 and yaw -80, i 4 gives x 0 and yaw 0, and i 8 gives x
			// 8 and yaw 80, so the guns are two units and 20 degrees apart.
			arma.localPosition = V(-8f + i * 2f, 0, 1);
			arma.localRotation = Quaternion.Euler(0, -80f + i * 20f, 0);
			boss.Armas[i] = arma;
		}
		GameObject disparoBoss = Proyectil("DisparoBoss", "DisparoEnemigo", 0.2f);
		DisparoBoss db = disparoBoss.AddComponent<DisparoBoss>();
		db.Velocidad = 8f;
		db.FXHit = p.FXHit;
		boss.Disparo = Motor.Prefab(disparoBoss);
		boss.FXHit = p.FXHit;
		// The missile-hit effect reuses the ordinary hit prefab.
		boss.FXHitMisil = p.FXHit;
		boss.FXExplosion = p.FXExplosion;
		// A longer explosion of 2 s, with a 1 s Chispas child.
		boss.FXExplosionFinal = FX("FXExplosionFinal", 2f);
		c.Boss = Motor.Prefab(objBoss);

		// R2D2 gets no tag or collider, only a Rigidbody and its sound.
		GameObject r2 = Nuevo("R2D2");
		r2.AddComponent<R2D2>();
		r2.AddComponent<Rigidbody>();
		Audio(r2, Clip("sonidoR2D2"));
		c.R2d2 = Motor.Prefab(r2);

		// La escena
		GameObject camara = Nuevo("Main Camera");
		// The camera sits 10 units above the origin; its Animator is the one the end lambda
		// checks.
		camara.transform.localPosition = V(0, 10, 0);
		Camara cam = camara.AddComponent<Camara>();
		Animator animCamara = camara.AddComponent<Animator>();

		GameObject fondo = Nuevo("Fondo");
		fondo.transform.localPosition = V(0, -1, 0);
		fondo.AddComponent<MeshRenderer>().material = Mat("Fondo");
		// Unlike the intro, this MoverFondo gets a second material.
		fondo.AddComponent<MoverFondo>().Fondo2 = Mat("Fondo2");

		GameObject planeta = Nuevo("Planeta");
		planeta.AddComponent<MeshRenderer>();
		// Six planet materials: Planeta0 to Planeta4, then PlanetaEspecial last.
		planeta.AddComponent<Planeta>().MatPlanetas = new[] { Mat("Planeta0"), Mat("Planeta1"), Mat("Planeta2"), Mat("Planeta3"), Mat("Planeta4"), Mat("PlanetaEspecial") };

		GameObject objMusica = Nuevo("Musica");
		// One source with no clip; the clips go into Musica's fields.
		Audio(objMusica);
		Musica musica = objMusica.AddComponent<Musica>();
		musica.musicaPrincipal = new[] { Clip("musicaPrincipal0", 60f), Clip("musicaPrincipal1", 60f), Clip("musicaPrincipal2", 60f) };
		musica.musicaGameOver = Clip("musicaGameOver", 30f);
		musica.musicaBoss = Clip("musicaBoss", 60f);
		musica.musicaFinal = Clip("musicaFinal", 30f);
		musica.musicaFinalContra = Clip("musicaFinalContra", 60f);

		GameObject objVoces = Nuevo("VocesRadio");
		VocesRadio voces = objVoces.AddComponent<VocesRadio>();
		// Three sources with no clip; VocesRadio shares the Controlador's radio text object.
		Audio(objVoces); Audio(objVoces); Audio(objVoces);
		voces.txtGuion = c.txtGuion.gameObject;
		voces.sonidoDisparoVSDisparo = Clip("sonidoDisparoVSDisparo");
		voces.sonidosDaño = Clips("vozDaño", 4);
		voces.sonidoWaveClear = Clips("vozWaveClear", 3);
		voces.sonidoGameOver = Clips("vozGameOver", 3);
		// Clip counts: 4 damage, 3 wave-clear, 3 game-over, 20 wave-start and 15 end-of-game
		// voices, each named with a zero-based suffix.
		voces.gladosWaveInicia = Clips("vozWaveInicia", 20);
		voces.gladosBossFight = Clip("vozBossFight");
		voces.gladosGameOver = Clips("vozFinPartida", 15);
		voces.gladosCompartirPU = Clip("vozCompartirPowerUp");
		voces.gladosFinal = Clip("vozFinal");
		voces.gladosSurvival = Clip("vozSurvival");

		GameObject objSonido = Nuevo("SistemaSonido");
		SistemaSonido sonido = objSonido.AddComponent<SistemaSonido>();
		// Three sources; only the third has a clip, the explosion.
		Audio(objSonido); Audio(objSonido); Audio(objSonido, Clip("sonidoExplosion"));
		sonido.sonidoDisparo = Clip("sonidoDisparo");
		sonido.sonidoMisil = Clip("sonidoMisil");

		GameObject objEnemigos = Nuevo("SonidosEnemigos");
		SonidosEnemigos se = objEnemigos.AddComponent<SonidosEnemigos>();
		// Two sources; the second holds the enemy explosion.
		Audio(objEnemigos); Audio(objEnemigos, Clip("sonidoExplosionEnemigo"));
		se.sonidoDisparoEnemigo = Clip("sonidoDisparoEnemigo");
		se.sonidoDisparoBoss = Clip("sonidoDisparoBoss");

		// The animations: the camera's intro ends by calling DesabilitaAnimator; the radio text
		// shows while its Show flag is set; the trophy pop-up shows while its Show flag is set.
		float t = 0;
		GameObject guion = c.txtGuion.gameObject;
		Animar(canvas, () =>
		{
			t += Time.deltaTime;
			// From 4 s on, DesabilitaAnimator is called on every Update in which the camera's
			// Animator is still enabled.
			if (t >= 4f && animCamara.enabled) cam.DesabilitaAnimator();
			if (animGuion.enabled) Mostrar(guion, animGuion.GetBool("Show"));
			foreach (GameObject pieza in piezasTrofeo) Mostrar(pieza, animTrofeo.GetBool("Show"));
		});
	}
}

/// <summary>
/// What an animation does in the game, run by the start each frame.
/// </summary>
public class Animacion : MonoBehaviour
{
	/// <summary>
	/// When this is null, Update does nothing.
	/// </summary>
	public Action Accion;

	public void Update()
	{
		Accion?.Invoke();
	}
}
