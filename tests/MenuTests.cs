using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ElSplashPresentaYPasaAlMenu()
	{
		using var p = new Partida();
		p.Iniciar("Splash");
		string visto = p.Correr("wait 3.5");
		Assert.Contains("text Presenta: Present", visto);
		Assert.Contains("scene Menu", visto);
	}
}
