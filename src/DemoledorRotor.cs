/*
 * Spins a rotor around the player's position at 400 degrees per second. It removes itself when the
 * player is gone, when it has no children left, or one second after game over.
 */
using UnityEngine;

public class DemoledorRotor : MonoBehaviour
{
    public Transform Player;

    public void Awake()
    {
        
    }

    void Update()
    {
        if (Player != null)
        {
            if (!Controlador.instancia.GameOver)
            {
                transform.localPosition = Player.localPosition;
                transform.Rotate(0, -Time.deltaTime * 400, 0);
                // With no children left the rotor is used up, and clearing ConDestructor lets
                // Enemigo drop this power-up again.
                if (transform.childCount == 0)
                {
                    Controlador.instancia.ConDestructor = false;
                    Destroy(gameObject);
                }
            }               
            else
            {
                transform.localPosition = new Vector3(Player.localPosition.x, -1f, Player.localPosition.z);
                Destroy(gameObject, 1f);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
