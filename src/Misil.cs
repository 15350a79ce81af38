using UnityEngine;

public class Misil : MonoBehaviour
{
    private Transform Objetivo;
    private Rigidbody rb;
    private float anguloZ;
    public float Velocidad = 8f;
    public float VelocidadRotacion = 50f;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Start()
    {
        // -1 means no candidate yet, since distances are never negative.
        float menor_dist = -1;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemigo"))
        {
            float d = Vector3.Distance(transform.localPosition, go.transform.position);
            if (menor_dist == -1 || menor_dist > d)
            {
                Objetivo = go.transform;
                menor_dist = d;
            }
        }

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Kamicasi"))
        {
            float d = Vector3.Distance(transform.localPosition, go.transform.position);
            // Suicide attackers count only while z is above -4, then compete on distance with the
            // enemies.
            if (go.transform.position.z > -4f)
            {
                if (menor_dist == -1 || menor_dist > d)
                {
                    Objetivo = go.transform;
                    menor_dist = d;
                }
            }
        }

        // A boss overrides any nearer target, and only the first one found is used.
        if (GameObject.FindGameObjectWithTag("Boss") != null)
        {
            Objetivo = GameObject.FindGameObjectWithTag("Boss").transform;
        }

        if (Objetivo != null)
        {
            // Calcular la dirección hacia el objetivo
            Vector3 direccionObjetivo = (Objetivo.position - transform.position).normalized;

            // Calcular la rotación necesaria para apuntar al objetivo
            float anguloObjetivo = Mathf.Atan2(direccionObjetivo.x, direccionObjetivo.z) * Mathf.Rad2Deg;
            Quaternion rotacionObjetivo = Quaternion.Euler(0, anguloObjetivo, 0);

            // Rotar hacia la dirección del objetivo
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacionObjetivo, VelocidadRotacion);

            // Mover hacia el objetivo
            rb.velocity = direccionObjetivo * Velocidad;
        }
        else
        {
            // Si no hay objetivo, moverse hacia adelante
            rb.velocity = transform.forward * Velocidad;
        }

        // Destruir el objeto después de 3.5 segundos
        Destroy(gameObject, 3.5f);
    }

    private void FixedUpdate()
    {
        // After the target is destroyed this check fails, so the missile keeps its last velocity
        // and never picks a new target.
        if(Objetivo != null)
        {
            // Calcular la dirección hacia el objetivo
            Vector3 direccionObjetivo = (Objetivo.position - transform.position).normalized;

            // Calcular la rotación necesaria para apuntar al objetivo
            float anguloObjetivo = Mathf.Atan2(direccionObjetivo.x, direccionObjetivo.z) * Mathf.Rad2Deg;

            // Añadir rotación en el eje Z
            anguloZ += 10;
            // Z grows 10 degrees per physics step, about 500 per second at the default 0.02 s
            // step. Slerp clamps t at 1, so any VelocidadRotacion of 1 or more applies this
            // rotation at once.
            Quaternion rotacionObjetivo = Quaternion.Euler(0, anguloObjetivo, anguloZ);

            // Rotar hacia la dirección del objetivo
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacionObjetivo, VelocidadRotacion);

            // Mover hacia el objetivo
            rb.velocity = direccionObjetivo * Velocidad;
        }
    }
}
