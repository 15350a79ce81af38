/*
 * Checks the screenshot wrapper directly and through whole games run as separate dotnet processes,
 * whose output is scanned for capture lines. Jugar writes the given prefs to a temp file named by
 * JUEGO_PREFS and sends the commands on standard input. It then closes that input so the child's
 * command reading ends, and reads all output before waiting for exit.
 */
using System.Diagnostics;
using System.IO;
using Sony.Vita;
using Xunit;

public class ScreenShotsTests
{
	[Fact]
	public void LasLlamadasDelEnvoltorioLleganAlDispositivo()
	{
		Assert.False(ScreenShots.IsBusy());
		Assert.Equal(0, ScreenShots.SetParams("2026-12-14-10-00-00", "Un juego", "Un comentario"));
		Assert.Equal(0, ScreenShots.TakeScreenShot());
	}

	[Fact]
	public void UnParametroQueFaltaDevuelveElCodigoYLoAnotaEnHexadecimal()
	{
		TextWriter antes = System.Console.Error;
		var errores = new StringWriter();
		System.Console.SetError(errores);
		try
		{
			// A null date-time returns -1, which the error line shows as the 32-bit hex FFFFFFFF.
			Assert.Equal(-1, ScreenShots.SetParams(null, "Un juego", "Un comentario"));
		}
		finally { System.Console.SetError(antes); }
		Assert.Contains("Failed setting screen shot params: errCode = FFFFFFFF", errores.ToString());
	}

	// The start as its own program: what the device stand-in prints reaches its output.
	static string Jugar(string prefs, string comandos)
	{
		string archivo = Path.GetTempFileName();
		File.WriteAllText(archivo, prefs);
		var inicio = new ProcessStartInfo("dotnet", typeof(Programa).Assembly.Location + " Main")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		inicio.Environment["JUEGO_PREFS"] = archivo;
		inicio.Environment["LANG"] = "C";
		using Process proceso = Process.Start(inicio);
		proceso.StandardInput.Write(comandos);
		proceso.StandardInput.Close();
		// Reading to the end before WaitForExit keeps a full output pipe from blocking the child.
		string salida = proceso.StandardOutput.ReadToEnd();
		proceso.WaitForExit();
		File.Delete(archivo);
		return salida;
	}

	// The line of a capture: date-time, game and comment as the scripts set them.
	const string Captura = @"screenshot \d{4}-\d\d-\d\d-\d\d-\d\d-\d\d \| [^|\n]+ \| [^|\n]+\n";

	[Fact]
	public void TrofeoYModoFotoSacanCapturasSiEstanPermitidas()
	{
		string salida = Jugar("Oleada=3\nPuntos=5000\n", "wait 1\n");
		Assert.Matches(Captura, salida);

		// With ScreenShots=0 the trophy still shows, but neither it nor photo mode prints a
		// capture.
		salida = Jugar("Oleada=3\nPuntos=5000\nScreenShots=0\n", "wait 8\ntap P\nclick ButtonModoFoto\n");
		Assert.Contains("text Trofeo: New Score: 5'000 pts !!!", salida);
		Assert.DoesNotContain("screenshot", salida);
		// Without that key, photo mode and Joystick1Button2 give exactly one capture line.
		salida = Jugar("Oleada=3\n", "wait 8\ntap P\nclick ButtonModoFoto\ntap Joystick1Button2\n");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(salida, Captura));
	}
}
