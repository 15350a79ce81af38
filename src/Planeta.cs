using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Planeta : MonoBehaviour {
	public Material[] MatPlanetas;
	private bool Deathstar = false;
	private bool DeathstarSalvar = false;
	private int UltimoId = -1;

	// Use this for initialization
	public void Start () {
		// Once the special planet has been seen, the saved flag stops it from appearing again.
		Deathstar = (PlayerPrefs.GetInt("Deathstar", 0) == 1) ? true : false;
		StartCoroutine(CargarPlaneta());
	}

	IEnumerator CargarPlaneta () {
		yield return new WaitForSeconds(3);
		PosicionIniciar ();
	}

	void PosicionIniciar () {
		// Se sale de la pantalla o todavía no aparece
		if (Deathstar == false && Controlador.instancia.Oleada >= 12) {
			Deathstar = true;
			DeathstarSalvar = true;

			transform.localScale = new Vector3(0.16f, 0.08f, 1);
			transform.localPosition = new Vector3(Random.Range(-0.3f, 0.3f), 0.15f, -0.01f);

			GetComponent<Renderer>().material = MatPlanetas[5];
		}
		else {
			float Tamaño = Random.Range(0.08f, 0.15f);
			// Width is twice the height, so a 0.1 roll gives a scale of 0.2 by 0.1.
			transform.localScale = new Vector3(Tamaño * 2, Tamaño, 1);
			transform.localPosition = new Vector3(Random.Range(-0.48f, 0.48f), 0.4f, -0.01f);
			int numRandom = Random.Range(0,5);
			
			// Repetimos el azar mientras el numero salga repetido. Así si en la oleada anterior salio ese planeta, en esta no sale
			while (numRandom == UltimoId) {
				numRandom = Random.Range(0,5);
			}

			GetComponent<Renderer>().material = MatPlanetas[numRandom];
			UltimoId = numRandom;
		}
	}

	public void FixedUpdate () {
		// Cuando se sale de la pantalla por debajo
		if (transform.localPosition.y <= -0.4f) {
			PosicionIniciar ();
		}
		else {
			// It moves down 1/150 unit per second, so covering 0.8 units from 0.4 takes 120
			// seconds.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -0.4f, -0.01f), Time.deltaTime / 150);

			if (DeathstarSalvar == true) {
				// It is saved as seen only after it reaches the middle of the screen, so leaving
				// earlier lets it appear again.
				if (transform.localPosition.y <= 0) {
					DeathstarSalvar = false;
					PlayerPrefs.SetInt("Deathstar", 1);
					PlayerPrefs.Save();
				}
			}
		}
	}
}
