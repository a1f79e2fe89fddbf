/*
 * Creates a child GameObject at this object's position that carries a fully 3D AudioSource,
 * configures it, optionally plays it, optionally schedules its destruction after the clip's
 * length, and returns the source.
 */
using UnityEngine;
public class Tools : MonoBehaviour
{
    public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        var audio_gameobj = new GameObject(audioName);

        audio_gameobj.transform.position = transform.position;
        audio_gameobj.transform.rotation = transform.rotation;
        audio_gameobj.transform.parent = transform;
        audio_gameobj.AddComponent<AudioSource>();
        audio_gameobj.GetComponent<AudioSource>().minDistance = minDistance;
        audio_gameobj.GetComponent<AudioSource>().volume = volume;
        audio_gameobj.GetComponent<AudioSource>().clip = audioClip;
        audio_gameobj.GetComponent<AudioSource>().loop = loop;
        // A value of 1 makes the sound fully positional, so minDistance controls its falloff.
        audio_gameobj.GetComponent<AudioSource>().spatialBlend = 1;

        if (playNow)
            audio_gameobj.GetComponent<AudioSource>().Play();

        // The timer starts now even if playNow is false, and it reads the clip's length, so
        // audioClip must be set.
        if (destroyAfterFinished)
            Destroy(audio_gameobj, audioClip.length);

        return audio_gameobj.GetComponent<AudioSource>();
    }
}
