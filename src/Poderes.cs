/*
 * A power-up drifts slowly toward negative z while device tilt steers it sideways, relative to the
 * gyro pose at spawn. It shuts down after seven seconds or when the Player touches it, and is
 * destroyed two seconds later; either path clears the controller's shown flag.
 */
using UnityEngine;
using System.Collections;

public class Poderes : MonoBehaviour {
    Rigidbody rb;
    private AudioSource miAudio1;
    private Quaternion gyroOffset;
    public GameObject FXChispas;

    public void Awake() {
        rb = GetComponent<Rigidbody>();
    }

    void Start() {
        StartCoroutine(Destruir());
        gyroOffset = Input.gyro.attitude;
        miAudio1 = GetComponent<AudioSource>();
    }

    public void FixedUpdate() {
        Quaternion gyro = Input.gyro.attitude * Quaternion.Inverse(gyroOffset);
        float h1 = 0f;
        // Dead zone: tilt only counts once |y| exceeds 0.1, so y=0.05 gives 0 and y=0.2 gives 4.
        if (gyro.y * 10f > 1f || gyro.y * 10f < -1f) {
            h1 = gyro.y * 20f;
        }
        rb.velocity = new Vector3(h1, 0, -0.5f);
    }

    IEnumerator Destruir() {
        yield return new WaitForSeconds(7.0f);

        ParticleSystem PS = transform.GetChild(0).GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule Emisor = PS.emission;
        // Emission steps 3, 2, 1, 0, a quarter second apart, fading over one second.
        for (int i = 3; i >= 0; i--) {
            Emisor.rateOverTime = i;
            yield return new WaitForSeconds(0.25f);
        }

        GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<Light>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        Destroy(gameObject, 2.0f);

        Controlador.instancia.PowerUpMostrado = false;
    }

    public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // Stops Destruir so the timed shutdown cannot repeat this one.
            StopAllCoroutines();
            GetComponent<SphereCollider>().enabled = false;
            GetComponentInChildren<Light>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            // The delay keeps the AudioSource alive to play the pickup sound.
            Destroy(gameObject, 2.0f);
            miAudio1.Play();
            Instantiate(FXChispas, transform.position, Quaternion.identity);

            Controlador.instancia.PowerUpMostrado = false;
        }
    }
}
