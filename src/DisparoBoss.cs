/*
 * Moves a boss projectile forward for 1.6 seconds, destroying any "Disparo", "Misil" or "Plasma"
 * object it touches while itself surviving.
 */
using UnityEngine;

public class DisparoBoss : MonoBehaviour
{
    private Rigidbody rb;
    public float Velocidad;
    public GameObject FXHit;

    // Use this for initialization
    public void Awake ()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Start ()
    {
        rb.velocity = transform.forward * Velocidad;
        Destroy(gameObject, 1.6f);
    }

    public void OnTriggerEnter (Collider other)
    {
        if(other.CompareTag("Disparo") || other.CompareTag("Misil") || other.CompareTag("Plasma"))
        {
            Destroy(other.gameObject);
            // Reading the position after Destroy still works because Unity removes the object only
            // at frame end.
            Instantiate(FXHit, other.transform.position, Quaternion.identity);
        }
    }
}
