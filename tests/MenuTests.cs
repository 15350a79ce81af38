/*
 * Drives the Splash and Menu scenes. It checks translation, button tips, help and credit pages,
 * new campaign and difficulty, continuing, the hidden wave panel, the survival lock and the
 * options. EnMenu starts Menu, runs it for 0.1 seconds and returns the same Partida, so a test can
 * call it again to come back to the menu after a scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static Partida EnMenu(Partida p)
	{
		p.Iniciar("Menu");
		p.Correr("wait 0.1");
		return p;
	}

	[Fact]
	public void ElSplashPresentaYPasaAlMenu()
	{
		using var p = new Partida();
		p.Iniciar("Splash");
		string visto = p.Correr("wait 3.5");
		Assert.Contains("text Presenta: Present", visto);
		Assert.Contains("scene Menu", visto);
	}

	[Fact]
	public void EnEspañolElSplashYElMenuSeTraducen()
	{
		using var p = new Partida("es_ES.UTF-8");
		p.Iniciar("Splash");
		string visto = p.Correr("wait 3.5");
		Assert.Contains("text Presenta: Presenta", visto);
		Assert.Contains("text Text: Iniciar", visto);
		Assert.Contains("text Tips: Iniciar una nueva Campaña", visto);
	}

	[Fact]
	public void LosBotonesMuestranSuConsejoYLaAyudaPasaPaginas()
	{
		using var p = EnMenu(new Partida());
		// Button1 closes the credits before the options button is clicked.
		Assert.Contains("text Tips: Adjust the game options to your preference", p.Correr("click ButtonCreditos", "tap Joystick1Button1", "click ButtonOpciones"));
		p.Correr("tap Joystick1Button1", "wait 0.2");

		string ayuda = p.Correr("click ButtonHelp", "wait 0.1");
		// Help opens on page Ayuda1 with a tip, and the tip text changes within six seconds. The
		// d-pad turns the pages, and B closes the panel.
		Assert.Contains("image HelpCredit: Ayuda1", ayuda);
		Assert.Contains("text Tips: Tip: ", ayuda);
		Assert.Contains("text Tips: ", p.Correr("wait 6"));
		Assert.Contains("image HelpCredit: Ayuda2", p.Correr("axis dpad1_horizontal 1", "wait 0.1"));
		Assert.Contains("image HelpCredit: Ayuda1", p.Correr("axis dpad1_horizontal -1", "wait 0.1", "axis dpad1_horizontal 0"));
		p.Correr("tap B", "wait 0.1");
		Assert.False(Partida.Objeto("HelpCredit").activeSelf);

		Assert.Contains("image HelpCredit: Creditos", p.Correr("click ButtonCreditos", "wait 0.1"));
		p.Correr("tap Joystick1Button1", "wait 0.1");
		Assert.False(Partida.Objeto("HelpCredit").activeSelf);
	}

	[Fact]
	public void NuevaCampañaReiniciaElProgresoYCargaLaIntro()
	{
		using var p = EnMenu(new Partida().Guardar("Oleada", 12).Guardar("Puntos", 900).Guardar("T3", 1));
		string visto = p.Correr("click ButtonNuevo", "wait 0.3");
		Assert.True(Partida.Objeto("Menu2").activeSelf);
		Assert.Contains("text Tips: This is the recommended mode", visto);
		p.Correr("tap Joystick1Button1", "wait 0.2");
		Assert.False(Partida.Objeto("Menu2").activeSelf);

		p.Correr("click ButtonNuevo", "wait 0.3");
		Assert.Contains("scene Intro", p.Correr("click ButtonNormal", "wait 1.1"));
		// GetInt is read with -1 as the default, so a 0 shows that each value was written back as
		// zero and not just left missing.
		Assert.Equal(0, PlayerPrefs.GetInt("Oleada", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Puntos", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("T3", -1));
		// The normal choice saves Dificultad 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Dificultad"));
	}

	[Fact]
	public void FacilGuardaLaDificultadDos()
	{
		using var p = EnMenu(new Partida());
		p.Correr("click ButtonNuevo", "wait 0.3");
		Assert.Contains("scene Intro", p.Correr("click ButtonFacil", "wait 1.1"));
		Assert.Equal(2, PlayerPrefs.GetInt("Dificultad"));
		Assert.Equal(0, PlayerPrefs.GetInt("Survive", -1));
	}

	[Fact]
	public void ContinuarEstaApagadoSinOleadaYSigueLaGuardada()
	{
		using (var p = EnMenu(new Partida()))
		{
			Assert.False(Partida.Objeto("ButtonContinuar").GetComponent<Button>().interactable);
			// With no saved wave, Continue is disabled, and clicking it loads no scene.
			Assert.DoesNotContain("scene", p.Correr("click ButtonContinuar", "wait 1.2"));
		}
		using (var p = EnMenu(new Partida().Guardar("Oleada", 4)))
		{
			Assert.Contains("scene Main", p.Correr("click ButtonContinuar", "wait 1.1"));
			// A saved wave of 4 continues at wave 5.
			Assert.Contains("text Mensaje: - Wave 05 -", p.Correr("wait 2.5"));
		}
	}

	[Fact]
	public void SietePulsacionesMuestranTrampasYCambianLaOleada()
	{
		using var p = EnMenu(new Partida());
		// Six clicks on the logo are not enough; the seventh shows the Trampas panel.
		for (int i = 0; i < 6; i++) p.Correr("click ButtonLogo");
		Assert.False(Partida.Objeto("Trampas").activeSelf);
		p.Correr("click ButtonLogo");
		Assert.True(Partida.Objeto("Trampas").activeSelf);

		// The panel shows the wave to be played, which is one more than the saved value: Wave 2
		// for Oleada 1. Two clicks down from 1 stop at 0, and 31 clicks up stop at 29, which also
		// enables Continue.
		Assert.Contains("text Text: Wave 2", p.Correr("click ButtonMas"));
		Assert.Equal(1, PlayerPrefs.GetInt("Oleada"));
		p.Correr("click ButtonMenos", "click ButtonMenos");
		Assert.Equal(0, PlayerPrefs.GetInt("Oleada"));
		for (int i = 0; i < 31; i++) p.Correr("click ButtonMas");
		Assert.Equal(29, PlayerPrefs.GetInt("Oleada"));
		Assert.True(Partida.Objeto("ButtonContinuar").GetComponent<Button>().interactable);
	}

	[Fact]
	public void SurvivalSeAbreSoloTrasGanar()
	{
		using (var p = EnMenu(new Partida()))
		{
			p.Correr("click ButtonNuevo", "wait 0.3");
			// Without Ganado, the survival button loads nothing.
			Assert.DoesNotContain("scene", p.Correr("click ButtonSurvive", "wait 1.2"));
		}
		using (var p = EnMenu(new Partida().Guardar("Ganado", 1).Guardar("Oleada", 7)))
		{
			p.Correr("click ButtonNuevo", "wait 0.3");
			Assert.False(Partida.Objeto("Bloqueado").activeSelf);
			// With Ganado 1, survival starts at difficulty 2 and keeps the saved wave of 7.
			Assert.Contains("scene Surviver", p.Correr("click ButtonSurvive", "wait 1.1"));
			Assert.Equal(2, PlayerPrefs.GetInt("Dificultad"));
			Assert.Equal(1, PlayerPrefs.GetInt("Survive"));
			Assert.Equal(7, PlayerPrefs.GetInt("Oleada"));

			// Continue after survival plays the campaign at its own difficulty.
			EnMenu(p);
			p.Correr("click ButtonNuevo", "wait 0.3", "click ButtonSurvive", "wait 1.1");
			EnMenu(p);
			Assert.Contains("scene Main", p.Correr("click ButtonContinuar", "wait 1.2"));
			Assert.Equal(1, Partida.Control.Dificultad);
		}
	}

	[Fact]
	public void LasOpcionesCambianYSeGuardan()
	{
		using var p = EnMenu(new Partida());
		p.Correr("click ButtonOpciones", "wait 0.3");
		Assert.True(Partida.Objeto("Menu3").activeSelf);
		// Each option sets its saved flag to 0. Clicking music a second time sets it back to 1 and
		// plays musicaMenu.
		p.Correr("click ButtonScreenShot");
		Assert.Equal(0, PlayerPrefs.GetInt("ScreenShots", 1));
		p.Correr("click ButtonMusica");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicaOn", 1));
		Assert.False(Partida.Objeto("Menu").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("sound musicaMenu", p.Correr("click ButtonMusica"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicaOn", 0));
	}
}
