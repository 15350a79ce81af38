/*
 * Tests the five power-ups by placing their prefabs straight onto a ship or a point and stepping
 * time with Partida, then reading both the printed screen lines and the static Controlador and
 * PlayerPrefs state. Poder takes every prefab from the first type-1 enemy's component, so the
 * tests depend only on one scene object. Each test starts from Partida.EnOleada, and the outcomes
 * rely on its fixed seed and on tests running one at a time.
 */
using UnityEngine;
using Xunit;

public class PoderesTests
{
	static GameObject Poder(int i)
	{
		Enemigo e = Partida.Control.Enemigos1[0].GetComponent<Enemigo>();
		// The index order is what the tests rely on: 0 life, 1 shield, 2 missiles, 3 rapid fire, 4
		// demolisher.
		return new[] { e.PowerUpVida, e.PowerUpEscudo, e.PowerUpMisiles, e.PowerUpDisparo, e.PowerUpDemoledor }[i];
	}

	[Fact]
	public void LaVidaSeRellenaHastaElTope()
	{
		using var p = Partida.EnOleada(3, 2);
		Controlador c = Partida.Control;
		// An Enemigo2 placed on the ship collides on the next step, dropping life to 15, so the
		// life pick-up has room to refill it to 20.
		Partida.Poner(c.Enemigo2, c.Player1.position);
		Assert.Contains("slider VidaP1: 15", p.Correr("wait 0.1"));
		Partida.Poner(Poder(0), c.Player1.position);
		string visto = p.Correr("wait 0.6");
		Assert.Contains("slider VidaP1: 20", visto);
		Assert.Contains("text Puntos: 00005", visto);
		Assert.Contains("text Trofeo: 2nd chance, Live it !!!", visto);
		Assert.Equal(1, PlayerPrefs.GetInt("T7"));
		// With life already full, a second life pick-up prints no slider line at all.
		Partida.Poner(Poder(0), c.Player1.position);
		Assert.DoesNotContain("slider VidaP1", p.Correr("wait 0.1"));
	}

	[Fact]
	public void ElEscudoProtegeQuinceSegundosYSePierdeAlChocar()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		GameObject disparoEnemigo = c.Enemigos1[0].GetComponent<Enemigo>().Disparo;
		Partida.Poner(Poder(1), c.Player1.position);
		p.Correr("wait 0.1");
		Assert.True(c.Player1.GetComponent<SphereCollider>().enabled);
		Assert.True(c.ConEscudo);
		Partida.Poner(disparoEnemigo, c.Player1.position);
		Assert.DoesNotContain("slider VidaP1", p.Correr("wait 0.1"));
		// The pick-up lands at about 0.1 s, so after this wait 14.2 s have passed and the shield
		// holds; at 16.2 s it is gone, which brackets the fifteen seconds.
		p.Correr("wait 14");
		Assert.True(c.ConEscudo);
		p.Correr("wait 2");
		Assert.False(c.ConEscudo);
		Assert.False(c.Player1.GetComponent<SphereCollider>().enabled);

		Partida.Poner(Poder(1), c.Player2.position);
		p.Correr("wait 1");
		// One unit ahead of a shielded player 2, an enemy ship hits it, and the shield ends well
		// before its time.
		Partida.Poner(c.Enemigo2, c.Player2.position + new Vector3(0, 0, 1));
		p.Correr("wait 2");
		Assert.False(c.Player2.GetComponent<SphereCollider>().enabled);
		Assert.False(c.ConEscudo);
	}

	[Fact]
	public void DiezMisilesDirigidos()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		Partida.Poner(Poder(2), c.Player2.position);
		Assert.Contains("text MisilesP2: 10", p.Correr("wait 0.1"));
		// The button is pressed and never released, so a second missile leaves within the
		// following second, taking the count to 8.
		string visto = p.Correr("press Joystick1Button5", "wait 0.1");
		Assert.Contains("sound sonidoMisil", visto);
		Assert.Contains("text MisilesP2: 9", visto);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Misil"));
		Assert.Contains("text MisilesP2: 8", p.Correr("wait 1"));
	}

	[Fact]
	public void FuegoRapidoQuinceSegundos()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		Partida.Poner(Poder(3), c.Player1.position);
		p.Correr("wait 0.1", "press Joystick1Button4");
		int disparos = 0;
		// The sum counts shots alive at each of ten 0.1 s steps; more than 40 means over four on
		// screen per step on average.
		for (int i = 0; i < 10; i++) { p.Correr("wait 0.1"); disparos += GameObject.FindGameObjectsWithTag("Disparo").Length; }
		Assert.True(disparos > 40);
		Assert.True(c.ConDisparo);
		p.Correr("release Joystick1Button4", "wait 15");
		Assert.False(c.ConDisparo);
	}

	[Fact]
	public void ElDemoledorMataConSuPlasma()
	{
		using var p = Partida.EnOleada(3);
		Controlador c = Partida.Control;
		Partida.Poner(Poder(4), c.Player1.position);
		p.Correr("wait 0.1");
		GameObject rotor = GameObject.FindGameObjectWithTag("Demoledor");
		Assert.Equal(4, rotor.transform.childCount);
		Assert.Equal(1, PlayerPrefs.GetInt("T11"));
		// An enemy placed on the first plasma child is destroyed, the score reads 00055, and that
		// child is used up, leaving three.
		Partida.Poner(c.Enemigos1[0], rotor.transform.GetChild(0).position);
		Assert.Contains("text Puntos: 00055", p.Correr("wait 0.1"));
		Assert.Equal(3, rotor.transform.childCount);
	}

	[Fact]
	public void LaInclinacionEmpujaLosPoderesQueSeApaganALosSiete()
	{
		using var p = Partida.EnOleada(3);
		GameObject poder = Partida.Poner(Poder(3), new Vector3(0, 1, 4));
		Partida.Control.PowerUpMostrado = true;
		// A small gyro reading leaves the x speed at zero, while the larger one below gives 4
		// within two decimals.
		p.Correr("wait 0.1", "gyro 0 0.05 0 1", "wait 0.1");
		Assert.Equal(0f, poder.GetComponent<Rigidbody>().velocity.x);
		p.Correr("gyro 0 0.2 0 0.98", "wait 0.1");
		Assert.Equal(4f, poder.GetComponent<Rigidbody>().velocity.x, 2);
		// Unity's overloaded == makes a destroyed object compare equal to null, which is what the
		// final check uses.
		p.Correr("wait 8.2");
		Assert.False(poder.GetComponent<SphereCollider>().enabled);
		Assert.False(Partida.Control.PowerUpMostrado);
		p.Correr("wait 2");
		Assert.True(poder == null);
	}

	[Fact]
	public void SoloCaenLosPoderesQueFaltan()
	{
		using var p = Partida.EnOleada(0);
		Controlador c = Partida.Control;
		GameObject misil = c.Player1.GetComponent<Player>().Misil;
		// Each round resets Oleada to 1, hits a fresh enemy with the player's missile, and returns
		// the first round at which a power-up is showing, or -1 after 40 rounds.
		int Matar()
		{
			for (int i = 0; i < 40; i++)
			{
				c.Oleada = 1;
				GameObject enemigo = Partida.Poner(c.Enemigos1[0], new Vector3(0, 1, 3));
				p.Correr("wait 0.02");
				Partida.Poner(misil, enemigo.transform.position);
				p.Correr("wait 0.04");
				if (c.PowerUpMostrado) return i;
			}
			return -1;
		}
		Assert.Equal(-1, Matar());
		// While ConVida is set, no life drop appears in 40 kills; clearing it lets the life
		// power-up fall.
		c.ConVida = false;
		Assert.True(Matar() >= 0);
		Assert.NotNull(GameObject.FindGameObjectWithTag("PowerVida"));
	}
}
