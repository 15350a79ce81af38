/*
 * On each enable, stops and clears every particle system in this hierarchy, then restarts them all
 * one frame later, so playback starts from an empty state.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
    ParticleSystem[] systems;

    void OnEnable ()
    {
        systems = GetComponentsInChildren<ParticleSystem> ();

        foreach (ParticleSystem ps in systems) {
            ps.Stop(true);
            ps.Clear(true);
        }
        
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame ()
    {
        yield return null;
        foreach (ParticleSystem ps in systems) {
            ps.Play(true);
        }
    }
}
