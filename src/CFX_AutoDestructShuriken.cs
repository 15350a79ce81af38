/*
 * Polls the attached particle system every half second and, once it has no live particles,
 * deactivates or destroys the GameObject, depending on OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// AutoDestruct for Shuriken particle systems.
/// Destroys gameObject when the particle system dies.
/// </summary>

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;

    void OnEnable ()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds (0.5f);
                // IsAlive(true) also counts child particle systems, so the object stays until
                // every nested emitter has finished.
                if(!GetComponent<ParticleSystem>().IsAlive(true)) {
                    if(OnlyDeactivate) {
                                this.gameObject.SetActive(false);
                    } else
                        Destroy(this.gameObject);
                    break;
                }
            }
    }
}
