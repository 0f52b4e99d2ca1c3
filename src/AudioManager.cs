/*
 * Keeps a single AudioManager alive across scenes and gives each Sounds entry its own AudioSource
 * built from that entry's clip, volume, pitch and loop settings. Entries are then looked up by
 * Name to play them or to return their source. Source is filled only in Awake, so Play and
 * ReturnAudioSource depend on Awake having run first.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;
public class AudioManager : MonoBehaviour
{

    public Sounds[] Sounds;
    public static AudioManager INSTANCE;

    void Awake()
    {

        if (INSTANCE == null)
        {
            INSTANCE = this;
        }
        else
        {
            // A second instance destroys itself and returns early, so its entries never get
            // sources and the first instance keeps serving.
            GameObject.Destroy(gameObject);
            return;
        }
        GameObject.DontDestroyOnLoad(gameObject);
        foreach (Sounds s in Sounds)
        {
            s.Source = gameObject.AddComponent<AudioSource>();
            s.Source.clip = s.Clip;
            s.Source.volume = s.Volume;
            s.Source.pitch = s.Pitch;
            s.Source.loop = s.loop;
        }
    }
    void Start()
    {
        Play("Menu");
        Play("Phase1");
        Play("Phase2");
        Play("Phase3");
        Play("Phase4");
    }
    public void Play(string Name)
    {
        // Array.Find returns the first entry whose Name matches, so with duplicate names only the
        // first one plays.
        Sounds s = Array.Find(Sounds, sound => sound.Name == Name);
        if (s == null)
        {
            Debug.Log("Sound: " + Name + " not found !");
            return;
        }
        else
        {
            s.Source.Play();
        }
    }
    public AudioSource ReturnAudioSource(string Name)
    {
        Sounds s = Array.Find(Sounds, sound => sound.Name == Name);
        return (s.Source);
    }
}
[System.Serializable]
public class Sounds

{
    public string Name;
    public AudioClip Clip;
    [Range(0.0f, 1.0f)]
    public float Volume;
    [Range(0.1f, 3f)]
    public float Pitch;
    [HideInInspector]
    public AudioSource Source;
    public bool loop;
}
