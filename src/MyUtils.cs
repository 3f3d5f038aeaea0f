using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colours for the rich-text tag that Colored puts around a string.
/// </summary>
public enum Colors { red }

/// <summary>
/// Small shared helpers: sounds, shuffling, timeouts, children, device model and coloured log text.
/// </summary>
public static class MyUtils
{
    /// <summary>
    /// One audio source, kept across scenes, plays every clip. Made on the first call.
    /// </summary>
    static AudioSource audioSource;

    public static void PlayClip(AudioClip clip)
    {
        PlayClip(clip, 1f, 1f, true);
    }

    public static void PlayClip(AudioClip clip, bool stopPrevious)
    {
        PlayClip(clip, 1f, 1f, stopPrevious);
    }

    /// <summary>
    /// A null clip plays nothing. With stopPrevious false the clip plays over the sounds already
    /// playing, as balloon pops do.
    /// </summary>
    public static void PlayClip(AudioClip clip, float volume, float pitch, bool stopPrevious)
    {
        if (clip == null)
        {
            return;
        }

        if (!audioSource)
        {
            GameObject go = new GameObject("MyUtils AudioSource");
            Object.DontDestroyOnLoad(go);
            audioSource = go.AddComponent<AudioSource>();
        }

        audioSource.pitch = pitch;
        if (stopPrevious)
        {
            audioSource.clip = clip;
            audioSource.volume = volume;
            audioSource.Play();
        }
        else
        {
            audioSource.PlayOneShot(clip, volume);
        }
    }

    public static void Shuffle<T>(List<T> list)
    {
        // Fisher-Yates: each place takes a random item from the places not yet filled.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    /// <summary>
    /// True when more than timeout seconds of real time have passed since startTime; startTime then
    /// becomes now. Example: startTime 10 and timeout 5 give false at 14 and true at 15.5.
    /// </summary>
    public static bool IsTimeoutReached(ref float startTime, float timeout)
    {
        if (Time.realtimeSinceStartup - startTime > timeout)
        {
            startTime = Time.realtimeSinceStartup;
            return true;
        }
        return false;
    }

    public static void DestroyAllChilds(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Object.Destroy(child.gameObject);
        }
    }

    public static string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    public static string Colored(this string text, Colors color)
    {
        return "<color=" + color + ">" + text + "</color>";
    }
}
