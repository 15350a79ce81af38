using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroBeltezaGames : MonoBehaviour {

	public GameObject Fade;
	
	private string NombreEscenaInicial = "Menu";

	
	public void Awake () {
		Fade.SetActive(true);		
	}
	
	void Start () {

		if (Application.systemLanguage == SystemLanguage.Spanish){
		
			gameObject.GetComponent<Text>().text = "Presenta";
		
		}else {
		
			gameObject.GetComponent<Text>().text = "Present";
		
		}

		// Preloads Menu without activating it; Comezar loads the scene by name again instead of
		// releasing this operation.
		AsyncOperation Loading = SceneManager.LoadSceneAsync (NombreEscenaInicial);
		Loading.allowSceneActivation = false;
	}
	
	
	public void Comezar(){
	
		SceneManager.LoadScene (NombreEscenaInicial);

	}
	
}
