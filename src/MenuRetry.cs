/*
 * Pause and game-over menu: Update keeps a button selected for controller navigation, BotonClick
 * resumes, restarts or quits to the menu, and BotonModoFoto hands the screen to photo mode through
 * Controlador, Camara and MoverFondo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuRetry : MonoBehaviour
{
	public void Update()
	{
		if (EventSystem.current.currentSelectedGameObject == null)
		{
			// Seleccionamos el botón "Retry"
			EventSystem.current.SetSelectedGameObject(transform.GetChild(0).gameObject);
		}
	}

    public void BotonClick(bool Retry)
	{
        if (Retry)
        {
			// While paused, Retry only resumes; otherwise it reloads the scene that matches the
			// current mode.
			if (Controlador.instancia.Pausa)
			{
				Controlador.instancia.QuitarPausa();
			}
			else
			{
				if (!Controlador.instancia.ModoSurviver)
				{
					SceneManager.LoadScene("Main");
				}
				else
				{
					SceneManager.LoadScene("Surviver");
				}
			}
        }
        else
        {
            // Time.timeScale carries across scene loads, so it is set back to 1 before returning
            // to the menu.
            Time.timeScale = 1;
			SceneManager.LoadScene("Menu");
        }
    }

	public void BotonModoFoto()
	{
		// Centres the camera and background, then hides every gameplay overlay and this menu,
		// leaving only the photo mode UI; txtGuion is checked for null first.
		Camara.instancia.ModoFoto = true;
		Camara.instancia.CentrarCamara();
		MoverFondo.instancia.ResetearPosicion();
		Controlador.instancia.ModoFotoUI.SetActive(true);
		if (Controlador.instancia.txtGuion != null)
			Controlador.instancia.txtGuion.gameObject.SetActive(false);
		Controlador.instancia.PresentacionEnemigos.SetActive(false);
		Controlador.instancia.txtMensajes.SetActive(false);
		Controlador.instancia.GameHUD.SetActive(false);
		Controlador.instancia.MenuOpciones.SetActive(false);
		gameObject.SetActive(false);
	}
}
