using UnityEngine;

/// <summary>
/// Background music kept across scenes. Only the first instance plays; later copies destroy
/// themselves. The music starts on or off as AppSettings.MusicOn says.
/// </summary>
public class MyMusic : MonoBehaviour
{
    public AudioClip music;

    const string creditsResource = "Music/credits";

    static MyMusic instance;

    AudioSource audioSource;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = music;
        audioSource.loop = true;
    }

    void Start()
    {
        MusicOnOff();
    }

    /// <summary>
    /// Plays or stops the music to match AppSettings.MusicOn; music already playing goes on.
    /// </summary>
    public static void MusicOnOff()
    {
        if (!instance)
        {
            return;
        }

        if (AppSettings.MusicOn)
        {
            if (!instance.audioSource.isPlaying)
            {
                instance.audioSource.Play();
            }
        }
        else
        {
            instance.audioSource.Stop();
        }
    }

    /// <summary>
    /// The music's credits, the text file Resources/Music/credits.
    /// </summary>
    public static string GetCCInfo()
    {
        return Resources.Load<TextAsset>(creditsResource).text;
    }
}
