/*
 * Plays the Intro scene: its narration and music, the wait for the player to move the ship and
 * then fire, and skipping. The Spanish test passes a LANG value, which the stub's Application
 * reads.
 */
using Xunit;

public class IntroTests
{
	[Fact]
	public void LaIntroNarraEsperaALaNaveYPasaAlJuego()
	{
		using var p = new Partida();
		p.Iniciar("Intro");
		string visto = p.Correr("wait 45");
		Assert.Contains("sound musicaIntro", visto);
		Assert.Contains("text Guion: Hello friends", visto);
		Assert.Contains("text Guion: We started the engine", visto);
		Assert.DoesNotContain("L or R", visto);
		Assert.True(visto.IndexOf("Maybe a new game with the old Chicken") < visto.IndexOf("First we add a background"));

		// The "L or R" line appears only after the ship has moved, and "Very well" only after a
		// shot with Button5.
		visto = p.Correr("axis leftstick1horizontal 1", "wait 0.5", "axis leftstick1horizontal 0", "wait 4");
		Assert.Contains("text Guion: L or R would be used to shoot", visto);
		Assert.DoesNotContain("Very well", visto);
		visto = p.Correr("tap Joystick1Button5", "wait 12");
		Assert.Contains("text Guion: Very well, with everything on display", visto);
		Assert.Contains("text Guion: It's a surprise", visto);
		Assert.Contains("scene Main", visto);
	}

	[Fact]
	public void SaltarLaIntroLlevaAlJuego()
	{
		using var p = new Partida("es_ES.UTF-8").Guardar("MusicaOn", 0);
		p.Iniciar("Intro");
		string visto = p.Correr("wait 3");
		Assert.Contains("text Saltar: Saltar", visto);
		Assert.DoesNotContain("sound musica", visto);
		// Button1 skips the intro and loads Main.
		Assert.Contains("scene Main", p.Correr("tap Joystick1Button1", "wait 1"));
	}
}
