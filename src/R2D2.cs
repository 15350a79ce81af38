/*
 * Spins and drifts this object across the scene, plays its sound after half a second and removes
 * it after seven seconds. Destruction records a flag in PlayerPrefs.
 */
using UnityEngine;

public class R2D2 : MonoBehaviour
{
    private Rigidbody rb;
    private AudioSource miAudio1;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        miAudio1 = GetComponent<AudioSource>();
    }

    void Start()
    {
        rb.angularVelocity = new Vector3(0, -5, 0);
        rb.velocity = new Vector3(-1, 0, 0.2f) * 4;
        miAudio1.PlayDelayed(0.5f);
        Destroy(this.gameObject, 7);
    }

    public void OnDestroy()
    {
        PlayerPrefs.SetInt("R2d2", 1);
        PlayerPrefs.Save();
    }
}
