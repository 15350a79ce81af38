using UnityEngine;

/// <summary>
/// Enemy missile: flies towards Objetivo and keeps turning after it; with no target it keeps its
/// heading. Player.OnTriggerEnter takes the damage; the missile removes itself on the hit.
/// </summary>
public class MisilEnemigo : MonoBehaviour
{
    public Transform Objetivo;
    private Rigidbody rb;
    public float Velocidad = 5f;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Start()
    {
        if (Objetivo != null)
        {
            Apuntar();
        }
        else
        {
            // Sin objetivo, moverse hacia adelante
            rb.velocity = transform.forward * Velocidad;
        }

        // Destruir el objeto después de 4 segundos
        Destroy(gameObject, 4f);
    }

    private void FixedUpdate()
    {
        // Once the target is destroyed the last velocity is kept.
        if (Objetivo != null)
        {
            Apuntar();
        }
    }

    private void Apuntar()
    {
        Vector3 direccionObjetivo = (Objetivo.position - transform.position).normalized;
        float anguloObjetivo = Mathf.Atan2(direccionObjetivo.x, direccionObjetivo.z) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, anguloObjetivo, 0);
        rb.velocity = direccionObjetivo * Velocidad;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
