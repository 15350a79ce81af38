/*
 * Covers plain campaign play. It checks a full first wave, the per-wave enemy table, ship movement
 * and firing, the damage each kind of hit does, and the heavy enemy's homing missile, all through
 * Partida scripts and their transcript.
 */
using UnityEngine;
using Xunit;

public class JuegoTests
{
	[Fact]
	public void UnaOleadaSeJuegaHastaElFinYEmpiezaLaSiguiente()
	{
		using var p = new Partida();
		p.Iniciar("Main");
		string visto = p.Correr("wait 7.1");
		Assert.Contains("text Mensaje: - Wave 01 -", visto);
		// Fifty seconds of defence clear wave 1: its counter runs from 10/10 down to 01/10. Wave 1
		// is then saved with 500 points, which is 10 enemies at 50 each.
		visto = p.Defender(50f, "Enemigo");
		Assert.Contains("text Oleada: [ 01 ] - 10/10", visto);
		Assert.Contains("text Enemigo: Enemy # 1", visto);
		Assert.Contains("text Nombre: Space Invader", visto);
		Assert.Contains("text Oleada: [ 01 ] - 09/10", visto);
		Assert.Contains("text Oleada: [ 01 ] - 01/10", visto);
		Assert.Contains("text Mensaje: - Wave 02 -", visto);
		Assert.Equal(1, PlayerPrefs.GetInt("Oleada"));
		Assert.Equal(500, PlayerPrefs.GetInt("Puntos"));
	}

	[Fact]
	public void LaTablaDeOleadasFijaEnemigosYEstaticos()
	{
		// Each tuple gives the saved wave, the enemies expected and the static enemies. For
		// example, saved 0 plays wave 1 with 10 and 2, and saved 32 plays wave 33 with 33 and 4.
		foreach (var (guardada, total, estaticos) in new[] { (0, 10, 2), (10, 12, 3), (17, 20, 3), (27, 30, 4), (32, 33, 4) })
		{
			using var p = new Partida().Guardar("Oleada", guardada);
			p.Iniciar("Main");
			p.Correr("wait 7.7");
			Assert.Equal(total, Partida.Control.EnemigosXOleadaQuedan);
			Assert.Equal(estaticos, Partida.Control.CantidadEnemigosEstaticos);
		}
	}

	[Fact]
	public void LasNavesSeMuevenEnSuMitadDisparanYRecibenDaño()
	{
		using var p = Partida.EnOleada(3);
		Transform p1 = Partida.Control.Player1, p2 = Partida.Control.Player2;
		p.Correr("axis leftstick1horizontal 1", "axis rightstick1horizontal -1", "axis rightstick1vertical -1", "wait 2");
		// Each step holds the ship to its half before it moves on by its speed.
		Assert.InRange(p1.position.x, -0.85f, -0.68f);
		Assert.InRange(p2.position.x, 0.68f, 0.85f);
		Assert.InRange(p2.position.z, 4f, 4.2f);
		Assert.Equal(-2f, p1.position.z, 3);

		// Holding Button4 fires one shot within 0.1 seconds and a second one by 0.4.
		Assert.Contains("sound sonidoDisparo", p.Correr("press Joystick1Button4", "wait 0.1"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Disparo"));
		p.Correr("wait 0.3");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Disparo").Length);
		p.Correr("release Joystick1Button4");

		GameObject disparoEnemigo = Partida.Control.Enemigos1[0].GetComponent<Enemigo>().Disparo;
		Partida.Poner(disparoEnemigo, p1.position);
		// A single enemy shot leaves 9 on the first ship's slider.
		Assert.Contains("slider VidaP1: 9", p.Correr("wait 0.1"));
	}

	[Fact]
	public void ElDañoDependeDeLoQueGolpea()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		Vector3 nave = c.Player1.position;
		// The hits come in turn: an asteroid leaves 9, the heavy missile 7 (two less) and Enemigo2
		// 2 (five less), after which ConVida is false. The boss on the second ship then empties
		// its life and ends the game.
		Partida.Poner(c.Asteroides[0], nave);
		Assert.Contains("slider VidaP1: 9", p.Correr("wait 0.1"));
		Partida.Poner(c.Enemigo4.GetComponent<Enemigo4>().MisilEnemigo, nave);
		Assert.Contains("slider VidaP1: 7", p.Correr("wait 0.1"));
		Partida.Poner(c.Enemigo2, nave);
		Assert.Contains("slider VidaP1: 2", p.Correr("wait 0.1"));
		Assert.False(c.ConVida);
		Partida.Poner(c.Boss, c.Player2.position);
		Assert.Contains("slider VidaP2: 0", p.Correr("wait 0.1"));
		Assert.True(c.GameOver);
	}

	[Fact]
	public void ElMisilDelPesadoPersigueALaNaveYLeQuitaDos()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		// Target and x are set on the prefab before it is copied, so the new heavy enemy aims at
		// the second ship.
		c.Enemigo4.GetComponent<Enemigo4>().Objetivo = c.Player2;
		c.Enemigo4.GetComponent<Enemigo4>().PosX = -7.9f;
		Object.Instantiate(c.Enemigo4, new Vector3(-7.9f, 1, 2.3f), Quaternion.identity);
		p.Correr("wait 2.1");
		GameObject misil = GameObject.FindGameObjectWithTag("MisilEnemigo");
		Assert.NotNull(misil);
		float antes = Vector3.Distance(misil.transform.position, c.Player2.position);
		// Moving down for 0.3 seconds must bring the missile more than a unit closer, flying
		// within 0.05 of the direction to the ship. Its hit takes two, leaving 8, and removes the
		// missile.
		p.Correr("axis rightstick1vertical -1", "wait 0.3", "axis rightstick1vertical 0");
		Assert.True(Vector3.Distance(misil.transform.position, c.Player2.position) < antes - 1f);
		Vector3 rumbo = misil.GetComponent<Rigidbody>().velocity.normalized;
		Vector3 haciaNave = (c.Player2.position - misil.transform.position).normalized;
		Assert.True(Vector3.Distance(rumbo, haciaNave) < 0.05f);
		Assert.Contains("slider VidaP2: 8", p.Correr("wait 3"));
		Assert.True(misil == null);
	}
}
