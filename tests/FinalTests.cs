/*
 * Plays the end of the campaign and the game over paths. It covers the boss fight at wave 30, the
 * boss turning back after its spin, dying and then retrying or leaving, and the score screen after
 * wave 30. Palanca turns a distance on x into a stick value, so the boss test can steer each ship
 * toward its own point on every step.
 */
using System;
using UnityEngine;
using Xunit;

public class FinalTests
{
	// A stick pushed towards a point that far away on x.
	static string Palanca(string lado, float falta)
	{
		// The stick value is twice the distance, clamped to -1..1: a gap of 0.3 gives 0.6, and a
		// gap of 2 gives 1. Invariant formatting keeps the dot as the decimal mark in any culture.
		return FormattableString.Invariant($"axis {lado}stick1horizontal {Mathf.Clamp(falta * 2, -1f, 1f)}");
	}

	[Fact]
	public void ElJefeSeVenceYElJuegoTermina()
	{
		// A saved wave of 29 starts the boss fight at wave 30, with difficulty 2 and a score of
		// 100.
		using var p = new Partida().Guardar("Oleada", 29).Guardar("Puntos", 100).Guardar("Dificultad", 2);
		p.Iniciar("Main");
		string visto = p.Correr("wait 12");
		Assert.Contains("text Mensaje: - Boss fight -", visto);
		Assert.Contains("sound musicaBoss", visto);
		Assert.Contains("text Text: Final Boss", visto);
		Assert.Contains("slider VidaBoss1: 55", visto);

		// The ships keep low, fire without a break and follow the boss, one to each side of it.
		Controlador c = Partida.Control;
		p.Correr("axis leftstick1vertical 1", "axis rightstick1vertical 1", "press Joystick1Button4", "press Joystick1Button5");
		int antes = 0, despues = 0;
		GameObject boss;
		// The loop runs at most 1500 steps of 0.1 seconds, or 150 seconds. It ends early on game
		// over or once no object tagged Boss remains.
		for (int i = 0; i < 1500 && !c.GameOver && (boss = GameObject.FindGameObjectWithTag("Boss")) != null; i++)
		{
			float x = boss.transform.position.x;
			visto += p.Correr(Palanca("left", x - 1 - c.Player1.position.x), Palanca("right", x + 1 - c.Player2.position.x), "wait 0.1");
			// The boss's shots in flight: five guns fire each second above 60, nine below.
			int tiros = GameObject.FindGameObjectsWithTag("DisparoEnemigo").Length;
			// The peak number of shots is kept separately while the boss's second slider is above
			// 40 and once it is at 40 or below.
			if (c.VidaBoss.transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value > 40) antes = Math.Max(antes, tiros);
			else despues = Math.Max(despues, tiros);
		}
		Assert.False(c.GameOver);
		Assert.InRange(antes, 5, 10);
		Assert.InRange(despues, 11, 18);
		Assert.Contains("slider VidaBoss1: 54", visto);
		// The score ends at 1100, starting from the saved 100.
		Assert.Contains("text Puntos: 01100", visto);

		p.Correr("release Joystick1Button4", "release Joystick1Button5");
		visto = p.Correr("wait 8");
		Assert.Contains("text Mensaje: - You Win ! -", visto);
		Assert.Contains("sound musicaFinal", visto);
		Assert.Contains("sound musicaFinalContra", visto);
		Assert.Matches("text Trofeo: Great ''[^']+'' Victory !!!", visto);
		Assert.Contains("text FinalContra: Congratulations !", visto);
		p.Correr("wait 12");
		// Two taps of Button0 step through the closing texts. The win saves Ganado 1 and Oleada
		// 30, and play goes on at wave 31.
		Assert.Contains("text FinalContra: Now you can go for more waves", p.Correr("tap Joystick1Button0", "wait 2"));
		visto = p.Correr("tap Joystick1Button0", "wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("Ganado"));
		Assert.Equal(30, PlayerPrefs.GetInt("Oleada"));
		Assert.Contains("text Mensaje: - Wave 31 -", visto);
	}

	[Fact]
	public void TrasLaExplosionDeFaseElJefeVuelveAMirarALasNaves()
	{
		using var p = new Partida().Guardar("Oleada", 29);
		p.Iniciar("Main");
		p.Correr("wait 12");
		GameObject boss = GameObject.FindGameObjectWithTag("Boss");
		Rigidbody rb = boss.GetComponent<Rigidbody>();
		GameObject disparo = Partida.Control.Player1.GetComponent<Player>().Disparo;
		// Shots are placed on the boss every other step while its z is under 8.1. This goes on
		// until its rigidbody starts to spin, for at most 60 seconds.
		for (int i = 0; i < 600 && rb.angularVelocity.magnitude == 0; i++)
		{
			if (boss.transform.position.z < 8.1f && i % 2 == 0) Partida.Poner(disparo, boss.transform.position);
			p.Defender(0.1f);
		}
		// The spin may end facing anywhere: half a turn more leaves it facing away.
		boss.transform.Rotate(0, 180, 0);
		p.Defender(10f);
		// After ten more seconds the boss must face 180 degrees about y again, and pausing must be
		// allowed.
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 180, 0), boss.transform.rotation), 1);
		Assert.True(Partida.Control.SePuedePausar);
	}

	[Fact]
	public void AlPerderSeCuentaLaMuerteYSeReintentaOSeSale()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		// An Enemigo2 and a mine on the first ship end the game at once, and Muerto counts one
		// death.
		Partida.Poner(c.Enemigo2, c.Player1.position);
		Partida.Poner(c.Minas, c.Player1.position);
		string visto = p.Correr("wait 0.1");
		Assert.True(c.GameOver);
		Assert.Equal(1, PlayerPrefs.GetInt("Muerto"));
		visto += p.Correr("wait 6");
		Assert.Contains("sound musicaGameOver", visto);
		Assert.Contains("text Mensaje: Game Over !", visto);
		Assert.Contains("text Text: Retry", p.Correr("wait 1.1"));
		// Retry reloads Main at the same wave, 04.
		visto = p.Correr("click ButtonRetry", "wait 2.1");
		Assert.Contains("scene Main", visto);
		Assert.Contains("text Mensaje: - Wave 04 -", visto);

		// A second death, this time on the second ship, makes Muerto 2; ButtonSalir then loads
		// Menu.
		Partida.Poner(Partida.Control.Boss, Partida.Control.Player2.position);
		p.Correr("wait 7.2");
		Assert.Equal(2, PlayerPrefs.GetInt("Muerto"));
		Assert.Contains("scene Menu", p.Correr("click ButtonSalir", "wait 0.1"));
	}

	[Fact]
	public void TrasGanarElJuegoLaMuerteMuestraLaPuntuacion()
	{
		foreach (var (dificultad, titulo) in new[] { (1, "- Game Over ! -\\n"), (2, "- Game Over ! - (EASY MODE)") })
		{
			// The saved wave 31 is past the boss, and this death turns the saved Muerto of 2 into
			// 3. Difficulty 1 gives the plain title, and difficulty 2 adds EASY MODE.
			using var p = new Partida().Guardar("Oleada", 31).Guardar("Puntos", 4000).Guardar("Muerto", 2).Guardar("Dificultad", dificultad);
			p.Iniciar("Main");
			p.Correr("wait 0.1");
			Partida.Poner(Partida.Control.Boss, Partida.Control.Player1.position);
			string visto = p.Correr("wait 6.2");
			Assert.Contains("text FinalContra: " + titulo, visto);
			Assert.Contains("Your score: 4000 pts\\nYou died: 3 times", visto);
		}
	}
}
