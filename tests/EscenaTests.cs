/*
 * Checks the scene dressing during a wave: score trophies, the rotation of music tracks,
 * background scroll and tilt, planets, camera shake, particle restarts and the FPS counter. Each
 * test starts a wave through Partida and advances it with waits made of the stub's fixed 0.02
 * second frames. It then reads the transcript, objects found by name and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class EscenaTests
{
	[Fact]
	public void LosTrofeosDePuntosSalenDeUnoEnUnoYSeGuardan()
	{
		using var p = Partida.EnOleada(3, 1, 0);
		p.Correr("wait 0.1");
		// A score of 4990 passes no mark. Adding 10 reaches 5'000, and adding 20000 more gives
		// 25000, passing 10'000 and 20'000 at once. Trophies show one at a time, so 5'000 comes
		// first and 20'000 about two seconds later, while 10'000 is never shown.
		Partida.Control.AgregarPuntos(4990);
		Assert.DoesNotContain("text Trofeo", p.Correr("wait 0.1"));
		Partida.Control.AgregarPuntos(10);
		Partida.Control.AgregarPuntos(20000);
		string visto = p.Correr("wait 0.5");
		Assert.Contains("text Trofeo: New Score: 5'000 pts !!!", visto);
		Assert.DoesNotContain("20'000", visto);
		visto = p.Correr("wait 2");
		Assert.Contains("text Trofeo: New Score: 20'000 pts !!!", visto);
		Assert.DoesNotContain("10'000", visto);
		// Two score trophies are saved as 1 while T3 stays 0; the later total of 125000 sets T6.
		Assert.Equal(1, PlayerPrefs.GetInt("T1"));
		Assert.Equal(1, PlayerPrefs.GetInt("T2"));
		Assert.Equal(0, PlayerPrefs.GetInt("T3"));
		Partida.Control.AgregarPuntos(100000);
		Assert.Contains("text Trofeo: New Score: 100'000 pts !!!", p.Correr("wait 2.5"));
		Assert.Equal(1, PlayerPrefs.GetInt("T6"));
	}

	// A continued campaign: the saved score passes an earned trophy as the scene starts.
	[Fact]
	public void UnTrofeoGanadoNoVuelveASalir()
	{
		// The saved score of 6000 is already past the 5'000 mark when the scene starts. Event
		// trophy 2 is then requested by hand, and no trophy text may appear in the first 1.1
		// seconds.
		using (var p = new Partida().Guardar("Oleada", 3).Guardar("Puntos", 6000).Guardar("T0", 1).Guardar("T9", 1))
		{
			p.Iniciar("Main");
			string visto = p.Correr("wait 0.1");
			Trofeos.trofeo.MostrarTrofeoOtros(2);
			Assert.DoesNotContain("text Trofeo", visto + p.Correr("wait 1"));
		}
		// In survival the score trophies show again; an earned event trophy still does not.
		using (var p = new Partida().Guardar("Survive", 1).Guardar("T0", 1).Guardar("T9", 1))
		{
			p.Iniciar("Surviver");
			p.Correr("wait 0.1");
			Partida.Control.AgregarPuntos(6000);
			Assert.Contains("text Trofeo: New Score: 5'000 pts !!!", p.Correr("wait 0.1"));
			p.Correr("wait 2");
			Trofeos.trofeo.MostrarTrofeoOtros(2);
			Assert.DoesNotContain("text Trofeo", p.Correr("wait 1"));
		}
	}

	[Fact]
	public void LaMusicaSeTurnaEntrePartidasYRespetaElApagado()
	{
		using (var p = Partida.EnOleada(3, 1, 0))
		{
			// The first game plays musicaPrincipal0 and saves Musica as 1; a minute later track 1
			// follows.
			Assert.Contains("sound musicaPrincipal0", p.Correr("wait 0.1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Musica"));
			Assert.Contains("sound musicaPrincipal1", p.Correr("wait 60"));
			p.Correr("tap P");
			Assert.False(Partida.Objeto("Musica").GetComponent<AudioSource>().isPlaying);
			// Leaving with ButtonSalir and continuing starts the next track: first 2, then back to
			// 0, so three tracks take turns.
			p.Correr("wait 1", "click ButtonRetry");
			Assert.True(Partida.Objeto("Musica").GetComponent<AudioSource>().isPlaying);
			Assert.Contains("sound musicaPrincipal2", p.Correr("tap P", "click ButtonSalir", "wait 0.1", "click ButtonContinuar", "wait 1.2"));
			Assert.Contains("sound musicaPrincipal0", p.Correr("tap P", "click ButtonSalir", "wait 0.1", "click ButtonContinuar", "wait 1.2"));
		}
		// With MusicaOn saved as 0, no music sound plays at all.
		using (var p = Partida.EnOleada(3, 1, 0).Guardar("MusicaOn", 0))
		{
			Assert.DoesNotContain("sound musica", p.Correr("wait 2"));
		}
	}

	[Fact]
	public void ElFondoAvanzaYSigueLaInclinacion()
	{
		using (var p = Partida.EnOleada(3, 1, 0))
		{
			Transform fondo = Partida.Objeto("Fondo").transform;
			Material material = fondo.GetComponent<MeshRenderer>().material;
			p.Correr("wait 1");
			// After one second the background texture has scrolled 0.008 on y.
			Assert.Equal(0.008f, material.mainTextureOffset.y, 4);
			Assert.Equal("Fondo", material.name);
			// The gyro command sets the tilt as a quaternion x, y, z, w. The background follows it
			// on x and z, reaching ±1 at the larger tilt.
			p.Correr("gyro 0.1 0.1 0 0.99", "wait 0.1");
			Assert.Equal(0.5f, fondo.localPosition.x, 2);
			Assert.Equal(-0.5f, fondo.localPosition.z, 2);
			p.Correr("gyro -0.5 -0.5 0 0.7", "wait 0.1");
			Assert.Equal(-1f, fondo.localPosition.x, 3);
			Assert.Equal(1f, fondo.localPosition.z, 3);
		}
		// With 2 as the second EnOleada argument, the background uses the Fondo2 material.
		using (var p = Partida.EnOleada(3, 2, 0))
		{
			p.Correr("wait 0.1");
			Assert.Equal("Fondo2", Partida.Objeto("Fondo").GetComponent<MeshRenderer>().material.name);
		}
	}

	[Fact]
	public void LosPlanetasBajanYElEspecialSaleUnaVez()
	{
		using (var p = Partida.EnOleada(3, 1, 0))
		{
			Transform planeta = Partida.Objeto("Planeta").transform;
			p.Correr("wait 3.1");
			// By 3.1 seconds the planet is at y 0.4, and after fifteen more seconds it has sunk to
			// 0.3; it keeps its normal material.
			Assert.Equal(0.4f, planeta.localPosition.y, 2);
			p.Correr("wait 15");
			Assert.Equal(0.3f, planeta.localPosition.y, 2);
			Assert.NotEqual("PlanetaEspecial", planeta.GetComponent<MeshRenderer>().material.name);
		}
		using (var p = Partida.EnOleada(12, 1, 0))
		{
			Transform planeta = Partida.Objeto("Planeta").transform;
			p.Correr("wait 3.1");
			// At wave 13 the special planet is used. Deathstar is still 0 at 8.1 seconds and is
			// saved as 1 by 28.1 seconds.
			Assert.Equal("PlanetaEspecial", planeta.GetComponent<MeshRenderer>().material.name);
			p.Correr("wait 5");
			Assert.Equal(0, PlayerPrefs.GetInt("Deathstar"));
			p.Correr("wait 20");
			Assert.Equal(1, PlayerPrefs.GetInt("Deathstar"));
		}
	}

	[Fact]
	public void LosGolpesSacudenLaCamaraYLosEfectosSeQuitan()
	{
		using var p = Partida.EnOleada(3, 1, 0);
		p.Correr("wait 4.1");
		Transform camara = Camara.instancia.transform;
		Vector3 reposo = camara.localPosition;
		// An enemy shot placed on the first ship shakes the camera and adds one FXHit. The camera
		// is back at rest within 0.4 seconds, and the effect is removed within 1.4.
		Partida.Poner(Partida.Control.Enemigos1[0].GetComponent<Enemigo>().Disparo, Partida.Control.Player1.position);
		p.Correr("wait 0.04");
		Assert.NotEqual(reposo, camara.localPosition);
		Assert.Equal(1, System.Linq.Enumerable.Count(Motor.Objetos(), go => go.name == "FXHit(Clone)"));
		p.Correr("wait 0.4");
		Assert.Equal(reposo, camara.localPosition);
		p.Correr("wait 1");
		Assert.Equal(0, System.Linq.Enumerable.Count(Motor.Objetos(), go => go.name == "FXHit(Clone)"));
	}

	[Fact]
	public void ElArregloDeParticulasLasVuelveALanzar()
	{
		using var p = Partida.EnOleada(3, 1, 0);
		p.Correr("wait 0.1");
		// A new explosion's child particle system is not alive at first; one 0.02 second frame
		// starts it again.
		GameObject fx = Object.Instantiate(Partida.Control.Player1.GetComponent<Player>().FXExplosion);
		ParticleSystem hijo = fx.transform.GetChild(0).GetComponent<ParticleSystem>();
		Assert.False(hijo.IsAlive(false));
		p.Correr("wait 0.02");
		Assert.True(hijo.IsAlive(false));
	}

	[Fact]
	public void ElContadorMarcaCincuenta()
	{
		using var p = Partida.EnOleada(3, 1, 0);
		// With the stub's fixed 0.02 second frame, the counter reads 1 / 0.02 = 50.
		Assert.Contains("text FPS: FPS: 50", p.Correr("wait 2"));
	}
}
