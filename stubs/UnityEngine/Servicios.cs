// Stand-in for the Unity engine (not the engine itself): time, input fed by the host, saved
// preferences in a plain text file, scene loading, language and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double tiempo, tiempoReal;
		static float escala = 1f;
		public static float timeScale { get { return escala; } set { escala = Math.Max(0f, value); } }
		/// <summary>
		/// deltaTime is a fixed 0.02 seconds times timeScale in this stub, unlike Unity, where it
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * escala; } }
		public static float unscaledDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode
	{
		None, B, P,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3,
		Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7
	}

	public class Gyroscope
	{
		/// <summary>
		/// attitude is a writable field here so the host can set the tilt, unlike Unity, where it
		/// is a read-only property.
		/// </summary>
		public Quaternion attitude = Quaternion.identity;
	}

	// Fed by the host: keys held, keys pressed since the last frame, axes and tilt.
	public static class Input
	{
		static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nuevas = new HashSet<KeyCode>();
		static HashSet<KeyCode> abajo = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
		public static readonly Gyroscope gyro = new Gyroscope();

		public static void Pulsar(KeyCode k) { if (pulsadas.Add(k)) nuevas.Add(k); }
		public static void Soltar(KeyCode k) { pulsadas.Remove(k); }
		public static void PonerEje(string nombre, float valor) { ejes[nombre] = valor; }
		public static void Limpiar()
		{
			pulsadas.Clear(); nuevas.Clear(); abajo.Clear(); ejes.Clear();
			gyro.attitude = Quaternion.identity;
		}

		internal static void NuevoCuadro()
		{
			abajo = new HashSet<KeyCode>(nuevas);
			nuevas.Clear();
		}

		public static bool GetKey(KeyCode k) { return pulsadas.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return abajo.Contains(k); }
		public static bool anyKeyDown { get { return abajo.Count > 0; } }
		public static float GetAxis(string nombre) { return ejes.TryGetValue(nombre, out float v) ? v : 0f; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> valores;
		static string archivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "juego", "PlayerPrefs.txt");

		// The start and the tests point it at another file.
		public static string Archivo
		{
			get { return archivo; }
			set { archivo = value; valores = null; }
		}

		static Dictionary<string, string> Valores()
		{
			if (valores != null) return valores;
			valores = new Dictionary<string, string>();
			if (File.Exists(archivo))
				foreach (string linea in File.ReadAllLines(archivo))
				{
					int i = linea.IndexOf('=');
					if (i > 0) valores[linea.Substring(0, i)] = linea.Substring(i + 1);
				}
			return valores;
		}

		public static int GetInt(string clave, int defecto = 0)
		{
			return Valores().TryGetValue(clave, out string v) && int.TryParse(v, out int n) ? n : defecto;
		}
		public static void SetInt(string clave, int valor) { Valores()[clave] = valor.ToString(); }
		public static string GetString(string clave, string defecto = "")
		{
			return Valores().TryGetValue(clave, out string v) ? v : defecto;
		}
		public static void SetString(string clave, string valor) { Valores()[clave] = valor; }

		public static void Save()
		{
			string carpeta = Path.GetDirectoryName(Path.GetFullPath(archivo));
			Directory.CreateDirectory(carpeta);
			var lineas = new List<string>();
			foreach (var par in Valores()) lineas.Add(par.Key + "=" + par.Value);
			File.WriteAllLines(archivo, lineas);
		}
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				string idioma = Environment.GetEnvironmentVariable("LANG") ?? "";
				// The language comes from the LANG variable in this stub and is only ever Spanish
				// or English, unlike Unity, which asks the operating system.
				return idioma.StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English;
			}
		}
	}

	public static class Debug
	{
		public static void LogError(object mensaje) { Console.Error.WriteLine(mensaje); }
	}

	public class AsyncOperation
	{
		internal string escena;
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame.
		public static void LoadScene(string nombre) { Motor.escenaPendiente = nombre; }

		// Loads once allowSceneActivation is true.
		public static AsyncOperation LoadSceneAsync(string nombre)
		{
			var a = new AsyncOperation { escena = nombre };
			Motor.cargas.Add(a);
			return a;
		}
	}
}
