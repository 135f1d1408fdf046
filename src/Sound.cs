/*
 * Serializable settings for one sound, editable in the Inspector: name, clip, mixer group, volume
 * from 0 to 1, a loop flag and a hidden AudioSource slot.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    public AudioMixerGroup mixer;

    [HideInInspector]
    public AudioSource source;

    [Range(0f, 1f)] public float volume;  //Slider from 0 to 1

    public bool loop;
}
