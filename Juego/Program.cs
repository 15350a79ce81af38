/*
 * Runs the game from the console. Main sets the invariant culture, takes a PlayerPrefs file path
 * from JUEGO_PREFS if one is set, loads the scene named by the first argument or Escenas.Primera,
 * and then runs each line of standard input as a command until input ends. The constructor
 * registers the scenes and hooks scene loads and sounds to print scene and sound lines. Observar
 * prints text, image and slider lines for what became visible or changed, and remembers what it
 * printed in Mostrado.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scenes on the engine stand-in, reads typed commands and prints what the
/// screen and speakers show.
/// </summary>
public class Programa
{
	TextWriter Salida;
	/// <summary>
	/// Last printed value of each visible component; it is cleared on every scene load so the new
	/// scene prints afresh.
	/// </summary>
	Dictionary<Component, string> Mostrado = new Dictionary<Component, string>();

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string prefs = Environment.GetEnvironmentVariable("JUEGO_PREFS");
		if (!string.IsNullOrEmpty(prefs)) PlayerPrefs.Archivo = prefs;
		var programa = new Programa(Console.Out);
		programa.Iniciar(args.Length > 0 ? args[0] : Escenas.Primera);
		string linea;
		while ((linea = Console.ReadLine()) != null) programa.Ejecutar(linea);
		return 0;
	}

	public Programa(TextWriter salida)
	{
		Salida = salida;
		Escenas.Registrar();
		Motor.EscenaCargada = nombre => { Mostrado.Clear(); Salida.WriteLine("scene " + nombre); };
		AudioSource.AlSonar = clip => Salida.WriteLine("sound " + clip.name);
	}

	public void Iniciar(string escena)
	{
		Motor.CargarEscena(escena);
		Observar();
	}

	public void Ejecutar(string linea)
	{
		string[] p = linea.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return;
		try
		{
			switch (p[0])
			{
				case "wait":
					// Seconds become 0.02 s frames, rounded: wait 1 runs 50 frames and wait 0.01
					// runs none.
					for (int i = (int)Math.Round(float.Parse(p[1], CultureInfo.InvariantCulture) / 0.02); i > 0; i--) Cuadro();
					break;
				case "press": Input.Pulsar(Tecla(p[1])); break;
				case "release": Input.Soltar(Tecla(p[1])); break;
				case "tap": Input.Pulsar(Tecla(p[1])); Cuadro(); Input.Soltar(Tecla(p[1])); break;
				case "axis": Input.PonerEje(p[1], float.Parse(p[2], CultureInfo.InvariantCulture)); break;
				case "gyro":
					Input.gyro.attitude = new Quaternion(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture), float.Parse(p[4], CultureInfo.InvariantCulture));
					break;
				case "click":
					GameObject go = Buscar(p[1]);
					if (go == null) { Console.Error.WriteLine("no " + p[1] + " on screen"); break; }
					EventSystem.current.SetSelectedGameObject(go);
					EventSystem.current.Enviar();
					Observar();
					break;
				default: Console.Error.WriteLine("unknown command: " + linea); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.Error.WriteLine("bad command: " + linea);
		}
	}

	static KeyCode Tecla(string nombre) { return (KeyCode)Enum.Parse(typeof(KeyCode), nombre); }

	static GameObject Buscar(string nombre)
	{
		// Only active objects match; among duplicate names, the first one Motor.Objetos yields is
		// returned.
		foreach (GameObject go in Motor.Objetos()) if (go.name == nombre && go.activeInHierarchy) return go;
		return null;
	}

	void Cuadro()
	{
		Motor.Cuadro();
		Observar();
	}

	// One line per change of what is on screen: texts and pictures shown or changed, visible
	// sliders moved.
	void Observar()
	{
		foreach (GameObject go in Motor.Objetos())
		{
			bool visible = go.activeInHierarchy;
			foreach (Text t in go.GetComponents<Text>()) Mostrar(t, visible, "text", t.text.Replace("\r", "").Replace("\n", "\\n"));
			foreach (Image i in go.GetComponents<Image>()) Mostrar(i, visible && i.sprite != null, "image", i.sprite?.name);
			// With the format 0.##, 10 prints as 10, 7.5 as 7.5 and 3.333 as 3.33.
			foreach (Slider s in go.GetComponents<Slider>()) Mostrar(s, visible, "slider", s.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}

	void Mostrar(Component c, bool visible, string clase, string valor)
	{
		// Hiding forgets the last value, so an element that reappears unchanged is printed again.
		if (!visible) { Mostrado.Remove(c); return; }
		if (Mostrado.TryGetValue(c, out string antes) && antes == valor) return;
		Mostrado[c] = valor;
		// An empty text is remembered but not printed, so a later change from empty to some text
		// still prints.
		if (clase == "text" && valor == "") return;
		Salida.WriteLine(clase + " " + c.gameObject.name + ": " + valor);
	}
}
