/*
 * Plays the clips of the scene's list by name: Play through this object's own source, Play3D
 * through the next of a ring of positioned sources, its pitch moved by pitchOffset and a random
 * amount up to pitchSpread either way.
 */
using UnityEngine;

public class ReverbAudioManager : MonoBehaviour
{
    static ReverbAudioManager instance;

    public AudioClip[] clips;

    AudioSource source;
    AudioSource[] voices = new AudioSource[16];
    int nextVoice;

    void Awake()
    {
        instance = this;
        source = gameObject.AddComponent<AudioSource>();

        for (int i = 0; i < voices.Length; i++)
        {
            GameObject voice = new GameObject("Voice");
            voice.transform.SetParent(transform);
            voices[i] = voice.AddComponent<AudioSource>();
            voices[i].spatialBlend = 1;
        }
    }

    AudioClip GetClip(string clipName)
    {
        return System.Array.Find(clips, clip => clip.name == clipName);
    }

    public static void Play(string clipName)
    {
        instance.source.clip = instance.GetClip(clipName);
        instance.source.Play();
    }

    public static void Play3D(string clipName, Vector3 position, float pitchOffset = 0f, float pitchSpread = 0f)
    {
        instance.nextVoice = (instance.nextVoice + 1) % instance.voices.Length;
        AudioSource voice = instance.voices[instance.nextVoice];

        voice.transform.position = position;
        voice.pitch = 1f + pitchOffset + Random.Range(-pitchSpread, pitchSpread);
        voice.clip = instance.GetClip(clipName);
        voice.Play();
    }
}
