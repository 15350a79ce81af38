/*
 * Runs a wave through Partida scripts to check the pause menu, its options, photo mode and the
 * survival clock. Each test starts a scene, feeds it taps, clicks, axis values and waits, and then
 * reads the transcript that Correr returns, with lines such as "text Name: value" and "sound
 * name". It also checks Time.timeScale, objects found by name and the saved PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class EnJuegoTests
{
	[Fact]
	public void LaPausaDetieneElTiempoYMuestraConsejos()
	{
		using var p = Partida.EnOleada(3, 1, 8);
		string visto = p.Correr("tap P");
		// Pausing stops game time fully: with timeScale 0 the stub's deltaTime is 0 as well.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("text Mensaje: - Pause -", visto);
		Assert.Contains("text Guion: Press R to display some tips,\\nL to display the previous one", visto);
		Assert.Contains("text Text: Continue", visto);
		// The tips are stepped with Joystick1Button5 and Joystick1Button4, the R and L named in
		// the pause text; three more steps forward reach the photo mode tip.
		Assert.Contains("text Guion: The game saves your Campaign progress", p.Correr("tap Joystick1Button5"));
		Assert.Contains("text Guion: You liked the game", p.Correr("tap Joystick1Button4"));
		Assert.Contains("text Guion: Have you already tried the Photo Mode", p.Correr("tap Joystick1Button5", "tap Joystick1Button5", "tap Joystick1Button5"));
		p.Correr("wait 1", "click ButtonRetry");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Partida.Objeto("Menu").activeSelf);
	}

	[Fact]
	public void NoSePausaMientrasHayUnMensaje()
	{
		using var p = Partida.EnOleada(3, 1, 3);
		Assert.True(Partida.Control.txtMensajes.activeSelf);
		// The button is pressed while txtMensajes is still active, so the game must stay unpaused
		// and keep running at normal speed.
		p.Correr("tap Joystick1Button7");
		Assert.False(Partida.Control.Pausa);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LasOpcionesDeLaPausaFuncionan()
	{
		using var p = Partida.EnOleada(3, 1, 8);
		p.Correr("tap P");
		// The music stops as soon as the game pauses.
		Assert.False(Partida.Objeto("Musica").GetComponent<AudioSource>().isPlaying);
		p.Correr("click ButtonScreenShot", "click ButtonMusica");
		// GetInt is given a default of 1, so a result of 0 shows the option was written and not
		// merely absent.
		Assert.Equal(0, PlayerPrefs.GetInt("ScreenShots", 1));
		Assert.False(Trofeos.trofeo.HacerScreenShots);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicaOn", 1));
		// After resuming with music off, no music sound may appear within two seconds, and the
		// music object's clip stays null.
		Assert.DoesNotContain("sound musica", p.Correr("click ButtonRetry", "wait 2"));
		Assert.Null(Partida.Objeto("Musica").GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void ElModoFotoMueveLaCamaraDentroDeSusLimites()
	{
		using var p = Partida.EnOleada(3, 1, 8);
		p.Correr("tap P", "click ButtonModoFoto");
		Assert.True(Partida.Control.ModoFotoUI.activeSelf);
		Assert.False(Partida.Control.GameHUD.activeSelf);
		Transform camara = Camara.instancia.transform;
		// Full right on the left stick for two seconds is expected to carry the camera to x = 1.
		p.Correr("axis leftstick1horizontal 1", "wait 2", "axis leftstick1horizontal 0");
		Assert.Equal(1f, camara.localPosition.x, 3);
		// All three sticks held for four seconds push the camera into its limits: y stops at 2.15
		// and z at 10.
		p.Correr("axis rightstick1vertical -1", "axis leftstick1horizontal -1", "axis leftstick1vertical -1", "wait 4");
		Assert.Equal(2.15f, camara.localPosition.y, 3);
		// x is bound before y is clamped, so the bound uses the frame's lower y.
		Assert.InRange(camara.localPosition.x, -8.96f, -8.84f);
		Assert.Equal(10f, camara.localPosition.z, 3);
		p.Correr("axis rightstick1vertical 0", "axis leftstick1horizontal 0", "axis leftstick1vertical 0");

		// Button3 hides the photo mode interface. The second tap shows it again before Button2,
		// after which the d-pad turns the light.
		p.Correr("tap Joystick1Button3");
		Assert.False(Partida.Control.ModoFotoUI.activeSelf);
		p.Correr("tap Joystick1Button3", "tap Joystick1Button2");

		Transform luz = Partida.Objeto("Luz").transform;
		Quaternion inicial = luz.rotation;
		p.Correr("axis dpad1_horizontal 1", "wait 0.5", "axis dpad1_horizontal 0");
		// Half a second of d-pad turns the light 25 degrees, which is 50 degrees a second.
		Assert.Equal(25f, Quaternion.Angle(inicial, luz.rotation), 0);
		// Button7 leaves photo mode: the light returns to its first rotation and the camera to y =
		// 10.
		p.Correr("tap Joystick1Button7");
		Assert.Equal(0f, Quaternion.Angle(inicial, luz.rotation), 1);
		Assert.False(Camara.instancia.ModoFoto);
		Assert.Equal(10f, camara.localPosition.y, 3);
	}

	[Fact]
	public void SurvivalCuentaElTiempoYNoGuarda()
	{
		// This is survival with a campaign saved at wave 12 and difficulty 2. The saved Oleada
		// must still read 12 later, because survival does not write it.
		using var p = new Partida().Guardar("Survive", 1).Guardar("Oleada", 12).Guardar("Dificultad", 2);
		p.Iniciar("Surviver");
		string visto = p.Correr("wait 3");
		Assert.Contains("text Mensaje: - Survival Mode -", visto);
		// In survival the Oleada text is a running clock in hh:mm:ss.
		Assert.Contains("text Oleada: 00:00:01", visto);
		Assert.Contains("slider VidaP1: 20", visto);
		visto = p.Defender(60f, "Enemigo");
		Assert.Contains("text Oleada: 00:01:00", visto);
		Assert.True(Partida.Control.Oleada >= 2);
		Assert.Equal(12, PlayerPrefs.GetInt("Oleada"));
		// Placing the boss on the first ship ends the run; 6.2 seconds later the final text gives
		// the score and the time survived.
		Partida.Poner(Partida.Control.Boss, Partida.Control.Player1.position);
		visto = p.Correr("wait 6.2");
		Assert.Contains("text FinalContra: - Game Over ! - (SURVIVAL MODE)\\n\\nYour score: ", visto);
		Assert.Contains("You survived for: 00:01:0", visto);
	}

	[Fact]
	public void ElRelojDeSurvivalNoCorreDobleEnElJefeNiDespues()
	{
		using var p = new Partida().Guardar("Survive", 1);
		p.Iniciar("Surviver");
		p.Correr("wait 0.1");
		Controlador c = Partida.Control;
		// Jumping to 29 lets the wave advance to 30, the boss wave, within two seconds.
		c.Oleada = 29;
		p.Correr("wait 2");
		Assert.Equal(30, c.Oleada);
		void DiezSegundos()
		{
			// The clock text is parsed as a TimeSpan before and after ten seconds of defence. A
			// difference of 10, within one decimal, shows the clock did not count twice.
			TimeSpan antes = TimeSpan.Parse(c.txtOleada.text);
			p.Defender(10f, "Enemigo", "Kamicasi");
			Assert.Equal(10, (TimeSpan.Parse(c.txtOleada.text) - antes).TotalSeconds, 1);
		}
		DiezSegundos();
		// The boss is removed and the final is shown by hand. Nine seconds later wave 31 has
		// begun, and the clock must still run at single speed.
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Boss"));
		c.MostrarFinal();
		p.Correr("wait 9");
		Assert.Equal(31, c.Oleada);
		DiezSegundos();
	}
}
