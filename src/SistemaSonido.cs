/*
 * Singleton that plays the player weapon sounds and the explosion. Each player has a separate
 * AudioSource, so their shots don't cut each other off, and each call sets the clip and volume
 * before playing.
 */
using UnityEngine;

public class SistemaSonido : MonoBehaviour
{
    public static SistemaSonido instancia;

    private AudioSource miAudioDisparosP1;
    private AudioSource miAudioDisparosP2;
    private AudioSource miAudioExplosion;
    public AudioClip sonidoDisparo;
    public AudioClip sonidoMisil;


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

        // The object needs at least three AudioSources, used in component order: player 1, player
        // 2, explosion.
        miAudioDisparosP1 = GetComponents<AudioSource>()[0];
        miAudioDisparosP2 = GetComponents<AudioSource>()[1];
        miAudioExplosion = GetComponents<AudioSource>()[2];


    }

    public void SonidoDisparoP1()
    {
        miAudioDisparosP1.volume = 0.2f;
        miAudioDisparosP1.clip = sonidoDisparo;
        miAudioDisparosP1.Play();
    }

    public void SonidoDisparoP2()
    {
        miAudioDisparosP2.volume = 0.2f;
        miAudioDisparosP2.clip = sonidoDisparo;
        miAudioDisparosP2.Play();
    }

    public void SonidoMisilP1()
    {
        // Missiles play at 0.3 volume, above the 0.2 used for normal shots.
        miAudioDisparosP1.volume = 0.3f;
        miAudioDisparosP1.clip = sonidoMisil;
        miAudioDisparosP1.Play();
    }

    public void SonidoMisilP2()
    {
        miAudioDisparosP2.volume = 0.3f;
        miAudioDisparosP2.clip = sonidoMisil;
        miAudioDisparosP2.Play();
    }

    public void SonidoExplosion()
    {
        miAudioExplosion.Play();
    }
}
