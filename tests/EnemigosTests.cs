/*
 * Checks enemy scoring, one death under simultaneous hits, the enemy mix from wave 20, the
 * asteroid and minefield events and the droid's one-time visit. Enemies are placed with
 * Partida.Poner and hit by placing copies of the first ship's own shot or missile prefab on them,
 * read through the two properties at the top. Results come from the Correr transcript, the
 * Controlador counters and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class EnemigosTests
{
	static GameObject DisparoNave { get { return Partida.Control.Player1.GetComponent<Player>().Disparo; } }
	static GameObject MisilNave { get { return Partida.Control.Player1.GetComponent<Player>().Misil; } }

	[Fact]
	public void CadaEnemigoDaSusPuntos()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		Vector3 arriba = new Vector3(0, 1, 5);
		// The expected texts are running totals: 50, then 50 + 100 = 150, 150 + 200 = 350 and 350
		// + 500 = 850, matching the per-enemy points in the next test.
		foreach (var (prefab, puntos) in new[] { (c.Enemigos1[0], "00050"), (c.Enemigo2, "00150"), (c.Enemigo3, "00350"), (c.Enemigo4, "00850") })
		{
			GameObject enemigo = Partida.Poner(prefab, arriba);
			// One 0.02 second wait is one frame of the stub's fixed step.
			p.Correr("wait 0.02");
			string visto = "";
			// Up to ten missiles are placed, stopping as soon as the enemy reference compares
			// equal to null.
			for (int i = 0; i < 10 && enemigo != null; i++)
			{
				Partida.Poner(MisilNave, enemigo.transform.position);
				visto += p.Correr("wait 0.04");
			}
			Assert.Contains("text Puntos: " + puntos, visto);
		}
	}

	[Fact]
	public void DosImpactosEnElMismoPasoMatanUnaSolaVez()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		foreach (var (prefab, puntos) in new[] { (c.Enemigos1[0], 50), (c.Enemigo2, 100), (c.Enemigo3, 200), (c.Enemigo4, 500) })
		{
			// Score, enemies left and enemies created are noted before each enemy, so a kill
			// counted twice would show as a larger change.
			int antes = int.Parse(c.txtPuntos.text), quedan = c.EnemigosXOleadaQuedan, creados = c.EnemigosCreados;
			GameObject enemigo = Partida.Poner(prefab, new Vector3(0, 1, 5));
			p.Correr("wait 0.02");
			for (int i = 0; i < 10 && enemigo != null; i++)
			{
				// A missile and a shot land on the enemy in the same frame. The kill must add its
				// points and lower the remaining count only once, and must create no new enemy.
				Partida.Poner(MisilNave, enemigo.transform.position);
				Partida.Poner(DisparoNave, enemigo.transform.position);
				p.Correr("wait 0.02");
			}
			Assert.Equal(antes + puntos, int.Parse(c.txtPuntos.text));
			Assert.Equal(quedan - 1, c.EnemigosXOleadaQuedan);
			Assert.Equal(creados, c.EnemigosCreados);
		}
	}

	[Fact]
	public void DesdeLaOleadaVeinteVienenTodosLosTipos()
	{
		// A saved wave of 19 is played as wave 20.
		using var p = Partida.EnOleada(19);
		bool kamicasi = false, bombardero = false, bomba = false, pesado = false, r2d2 = false;
		// 400 steps of 0.1 seconds give forty seconds of play.
		for (int i = 0; i < 400; i++)
		{
			p.Correr("wait 0.1");
			foreach (GameObject go in Motor.Objetos())
			{
				kamicasi |= go.name == "Kamicasi(Clone)";
				bombardero |= go.name == "Bombardero(Clone)";
				bomba |= go.name == "Bomba(Clone)";
				pesado |= go.name == "Pesado(Clone)";
				r2d2 |= go.name == "R2D2(Clone)";
			}
			// Enemy missiles and shots are removed every step, so none of them reach the ships
			// during the run.
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("MisilEnemigo")) Object.Destroy(go);
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("DisparoEnemigo")) Object.Destroy(go);
		}
		Assert.True(kamicasi && bombardero && bomba && pesado);
		Assert.False(r2d2);
	}

	[Fact]
	public void AlertaDeAsteroidesYAsteroidesQueDanDiez()
	{
		using (var p = Partida.EnOleada(5))
		{
			// Wave 6 (saved 5) opens with the asteroid alert and its alarm; the Wave 06 title
			// follows within five more seconds.
			string visto = p.Correr("wait 2.2");
			Assert.Contains("sound sonidoAlarma", visto);
			Assert.Contains("text Mensaje: Asteroid Alert !", visto);
			Assert.Contains("text Mensaje: - Wave 06 -", p.Correr("wait 5"));
		}
		using (var p = Partida.EnOleada(6))
		{
			p.Correr("wait 10");
			GameObject asteroide = GameObject.FindGameObjectWithTag("Ateroide");
			Assert.NotNull(asteroide);
			Partida.Poner(DisparoNave, asteroide.transform.position);
			// A single shot on an asteroid makes the shown score 10.
			Assert.Contains("text Puntos: 00010", p.Correr("wait 0.04"));
		}
	}

	[Fact]
	public void ElCampoDeMinasCuentaHaciaAtrasYLasMinasSeEmpujan()
	{
		using var p = Partida.EnOleada(8);
		// At wave 9 the minefield alert comes within 13 seconds, and the Oleada text counts mines
		// down from 100.
		string visto = p.Correr("wait 13");
		Assert.Contains("text Mensaje: Minefield Alert !", visto);
		Assert.Contains("text Oleada: Mines 100", visto);
		visto = p.Correr("wait 4");
		Assert.Contains("text Oleada: Mines 099", visto);
		GameObject mina = GameObject.FindGameObjectWithTag("Minas");
		Partida.Poner(DisparoNave, mina.transform.position);
		// The shot scores 50, but the mine survives and is pushed back to a z velocity of -10.
		Assert.Contains("text Puntos: 00050", p.Correr("wait 0.04"));
		Assert.Equal(-10f, mina.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.True(mina != null);
	}

	[Fact]
	public void ElDroidePasaEnLaQuinceUnaSolaVez()
	{
		using (var p = Partida.EnOleada(14))
		{
			// At wave 15 the droid is present by 2.1 seconds and its sound plays within one more
			// second. It is gone by about ten seconds, and R2d2 is saved as 1.
			string visto = p.Correr("wait 2.1");
			Assert.NotNull(Partida.Objeto("R2D2(Clone)"));
			Assert.Contains("sound sonidoR2D2", visto + p.Correr("wait 1"));
			p.Correr("wait 7");
			Assert.Null(Partida.Objeto("R2D2(Clone)"));
			Assert.Equal(1, PlayerPrefs.GetInt("R2d2"));
		}
		// With R2d2 already saved as 1, the droid does not appear at wave 15.
		using (var p = new Partida().Guardar("Oleada", 14).Guardar("R2d2", 1))
		{
			p.Iniciar("Main");
			p.Correr("wait 2.5");
			Assert.Null(Partida.Objeto("R2D2(Clone)"));
		}
	}
}
