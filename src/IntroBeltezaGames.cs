/*
 * Shows a Spanish or English caption on this object's Text, then starts loading the Menu scene in
 * the background and holds it until Comezar lets it activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroBeltezaGames : MonoBehaviour {

	public GameObject Fade;
	
	private string NombreEscenaInicial = "Menu";
	private AsyncOperation Loading;

	
	public void Awake () {
		Fade.SetActive(true);		
	}
	
	void Start () {

		if (Application.systemLanguage == SystemLanguage.Spanish){
		
			gameObject.GetComponent<Text>().text = "Presenta";
		
		}else {
		
			gameObject.GetComponent<Text>().text = "Present";
		
		}

		// Preloads Menu without activating it; Comezar releases this operation.
		Loading = SceneManager.LoadSceneAsync (NombreEscenaInicial);
		Loading.allowSceneActivation = false;
	}
	
	
	/// <summary>
	/// Must run after Start, because Loading is only assigned there.
	/// </summary>
	public void Comezar(){
	
		Loading.allowSceneActivation = true;

	}
	
}
