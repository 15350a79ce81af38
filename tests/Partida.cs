using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game played from the start as a player would: typed commands in, what the screen shows out.
/// Each one begins with empty saved progress, time running, no keys held and a fixed seed.
/// </summary>
public class Partida : IDisposable
{
	readonly StringWriter Salida = new StringWriter();
	readonly Programa Programa;
	readonly string Idioma = Environment.GetEnvironmentVariable("LANG");
	int Leido;

	public Partida(string idioma = "en_US.UTF-8")
	{
		Environment.SetEnvironmentVariable("LANG", idioma);
		PlayerPrefs.Archivo = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Time.timeScale = 1;
		Input.Limpiar();
		UnityEngine.Random.InitState(7);
		Motor.Errores = 0;
		Programa = new Programa(Salida);
	}

	public Partida Guardar(string clave, int valor)
	{
		PlayerPrefs.SetInt(clave, valor);
		PlayerPrefs.Save();
		return this;
	}

	// Main at the wave after the saved one, after that many seconds.
	public static Partida EnOleada(int guardada, int dificultad = 1, float espera = 0.1f)
	{
		var p = new Partida().Guardar("Oleada", guardada).Guardar("Dificultad", dificultad);
		p.Iniciar("Main");
		p.Correr("wait " + espera.ToString(System.Globalization.CultureInfo.InvariantCulture));
		return p;
	}

	public string Iniciar(string escena)
	{
		Programa.Iniciar(escena);
		return Nuevo();
	}

	// Runs the commands and returns what they printed.
	public string Correr(params string[] comandos)
	{
		foreach (string c in comandos) Programa.Ejecutar(c);
		return Nuevo();
	}

	string Nuevo()
	{
		string todo = Salida.ToString();
		string nuevo = todo.Substring(Leido);
		Leido = todo.Length;
		return nuevo;
	}

	public static Controlador Control { get { return Controlador.instancia; } }

	// Puts a ship's shot on every enemy of these tags and takes the enemy fire away, for that
	// long; returns what was printed.
	public string Defender(float segundos, params string[] tags)
	{
		GameObject disparo = Control.Player1.GetComponent<Player>().Disparo;
		string visto = "";
		for (int i = (int)(segundos * 10); i > 0; i--)
		{
			foreach (string tag in tags)
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
					UnityEngine.Object.Instantiate(disparo, go.transform.position, Quaternion.identity);
			foreach (string tag in new[] { "DisparoEnemigo", "MisilEnemigo", "Ateroide" })
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) UnityEngine.Object.Destroy(go);
			visto += Correr("wait 0.1");
		}
		return visto;
	}

	// A copy of a prefab placed at a point, as a shot or a pick-up that meets its target.
	public static GameObject Poner(GameObject prefab, Vector3 donde)
	{
		return UnityEngine.Object.Instantiate(prefab, donde, prefab.transform.rotation);
	}

	public static GameObject Objeto(string nombre)
	{
		return Motor.Objetos().FirstOrDefault(go => go.name == nombre);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("LANG", Idioma);
		Time.timeScale = 1;
		Assert.Equal(0, Motor.Errores);
		File.Delete(PlayerPrefs.Archivo);
	}
}
