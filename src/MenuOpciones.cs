/*
 * Keeps the in-game option toggles in step with Trofeos.trofeo and Musica.musica: Start copies
 * their flags onto the toggles, and BotonOpciones flips one toggle, pushes the value back and
 * saves it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOpciones : MonoBehaviour
{
	public Toggle TogleScreenShot;
	public Toggle TogleMusica;

	public void Start()
	{
		TogleScreenShot.isOn = Trofeos.trofeo.HacerScreenShots;
		TogleMusica.isOn = Musica.musica.MusicaON;
	}

	public void BotonOpciones(bool TSS)
	{
		if (TSS)
		{
			TogleScreenShot.isOn = !TogleScreenShot.isOn;
			Trofeos.trofeo.HacerScreenShots = TogleScreenShot.isOn;
			PlayerPrefs.SetInt("ScreenShots", TogleScreenShot.isOn ? 1 : 0);
			PlayerPrefs.Save();
		}
		else
		{
			TogleMusica.isOn = !TogleMusica.isOn;
			Musica.musica.MusicaON = TogleMusica.isOn;
			PlayerPrefs.SetInt("MusicaOn", TogleMusica.isOn ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void OnDisable()
	{
		// Music is stopped only when this panel is disabled, so switching it off takes effect on
		// leaving the options.
		if (!Musica.musica.MusicaON)
			Musica.musica.Stop();
	}
}
