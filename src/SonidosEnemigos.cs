/*
 * Singleton for enemy sounds. Ordinary and boss shots share one AudioSource, so a new shot
 * restarts it with its own clip, and explosions use a second source.
 */
using UnityEngine;

public class SonidosEnemigos : MonoBehaviour
{
    public static SonidosEnemigos instancia;

    private AudioSource miAudioDisparos;
    private AudioSource miAudioExplosion;
    public AudioClip sonidoDisparoEnemigo;
    public AudioClip sonidoDisparoBoss;

    public void Awake()
    {
        if (instancia == null)
        {
            instancia = this;
        }
        else if (instancia != this)
        {
            Destroy(gameObject);
        }

        // Needs at least two AudioSources: the first plays shots and the second plays explosions.
        miAudioDisparos = GetComponents<AudioSource>()[0];
        miAudioExplosion = GetComponents<AudioSource>()[1];


    }

    public void SonidoDisparo()
    {
        miAudioDisparos.clip = sonidoDisparoEnemigo;
        miAudioDisparos.Play();
    }

    public void SonidoDisparoBoss()
    {
        miAudioDisparos.clip = sonidoDisparoBoss;
        miAudioDisparos.Play();
    }

    public void SonidoExplosion()
    {
        miAudioExplosion.Play();
    }
}
