/*
 * Shows a tip for whichever menu button is selected. Each button carrying this component handles
 * its own select event. When a tip Text is assigned, it plays the menu sound through
 * Menu.menutips, then matches the selected object's name and writes a Spanish or English tip,
 * picked by the system language read in Awake. Most main-menu entries first stop the rotating
 * tips; the help button clears the text and restarts them instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Botones : MonoBehaviour, ISelectHandler
{

    public Text txtTips;

    /// <summary>
    /// False by default, so every system language other than Spanish gets the English texts.
    /// </summary>
    bool Español;
    public void Awake()
    {       
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            Español = true;
        }
        
    }
    /// <summary>
    /// A null txtTips turns off the whole handler, sound included. The switches read the name of
    /// the EventSystem's current selection, not of this object, and a name that is not listed
    /// leaves the text unchanged.
    /// </summary>
    public void OnSelect(BaseEventData bed)
    {
        if (txtTips != null)
        {
            Menu.menutips.BotonSonido();
            Menu.menutips.SonarBoton = true;

            if (Español)
            {
                switch (EventSystem.current.currentSelectedGameObject.name)
                {
                    case "ButtonNuevo":
                        Menu.menutips.DetenerTips();
                        // The New button's tip depends on Menu.menutips.Ganado; when it is false
                        // the text adds that Survival needs the game to be beaten first.
                        if (Menu.menutips.Ganado)
                        {
                            txtTips.text = "Iniciar una nueva Campaña o jugar el Modo Survival";
                        }
                        else
                        {
                            txtTips.text = "Iniciar una nueva Campaña o jugar el Modo Survival (Solo si te ganas el juego primero)";
                        }
                       
                        
                        break;
                    case "ButtonContinuar":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Continuar desde la última oleada alcanzada en la Campaña";
                        break;
                    case "ButtonOpciones":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Ajusta las opciones del juego a tu preferencia";
                        break;
                    // Help empties the text, then stops and restarts the tip sequence.
                    case "ButtonHelp":
                        txtTips.text = "";
                        Menu.menutips.DetenerTips();
                        Menu.menutips.IniciarTips();
                        break;
                    case "ButtonCreditos":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Gracias a todos los que me ayudaron en este proyecto, especialmente a mi esposa e hijas por permitirme gastar tantas horas";
                        break;
                    // The difficulty and option buttons only change the text and do not call
                    // DetenerTips.
                    case "ButtonNormal":
                        txtTips.text = "Esta es la dificultad recomendada para disfrutar del juego como realmente es";
                        break;
                    case "ButtonFacil":
                        txtTips.text = "Dificultad más fácil como más vida y más rellenos de vida";
                        break;
                    case "ButtonSurvive":
                        txtTips.text = "Este es un modo infinito sin puntos de salvado";
                        break;
                    case "ButtonScreenShot":
                        txtTips.text = "Habilita esta opción para capturar la pantalla automáticamente cada vez que ganes un trofeo";
                        break;
                    case "ButtonMusica":
                        txtTips.text = "Habilita o deshabilita la música, quizás quieras usar la tuya propia";
                        break;
                }
            }
            else
            {
                // Same names and handling as the Spanish switch with English texts; a button added
                // to one switch needs a matching case in the other.
                switch (EventSystem.current.currentSelectedGameObject.name)
                {
                    case "ButtonNuevo":
                        Menu.menutips.DetenerTips();
                        if (Menu.menutips.Ganado)
                        {
                            txtTips.text = "Start a New Campaign or play the Survival Mode";
                        }
                        else
                        {
                            txtTips.text = "Start a New Campaign or play the Survival Mode (Only if you beat the game first)";
                        }
                     
                        
                        break;
                    case "ButtonContinuar":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Continue from the last wave reached in the Campaign";
                        break;
                    case "ButtonOpciones":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Adjust the game options to your preference";
                        break;
                    case "ButtonHelp":
                        txtTips.text = "";
                        Menu.menutips.DetenerTips();
                        Menu.menutips.IniciarTips();
                        break;
                    case "ButtonCreditos":
                        Menu.menutips.DetenerTips();
                        txtTips.text = "Thanks to everyone who supported me on this project, especially my wife and daughters for allowing me to spend so many hours";
                        break;
                    case "ButtonNormal":
                        txtTips.text = "This is the recommended mode to enjoy the game as it really is";
                        break;
                    case "ButtonFacil":
                        txtTips.text = "Easier mode with more life and more life refill";
                        break;
                    case "ButtonSurvive":
                        txtTips.text = "This is a endless mode without save points";
                        break;
                    case "ButtonScreenShot":
                        txtTips.text = "Enable this to take an automatic screenshot every time you earn a trophy";
                        break;
                    case "ButtonMusica":
                        txtTips.text = "Turn the game music ON or OFF, maybe you want to use your owm music";
                        break;
                }
            }
        }
    }
}
