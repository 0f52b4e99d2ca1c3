/*
 * Crossfades this object's background music to a track picked from the active scene name and from
 * ChangeScene.SINGLETON.CurrentScene. Each frame, Update picks a target from AudioManager only
 * while `once` is true, then sets `transition` and clears `once`. TransitionFadeMusic then lowers
 * the other sources and raises the target by Speed per frame until the target's volume passes 0.5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusiqueTransition : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored here; later instances never replace it.
    /// </summary>
    public static MusiqueTransition SINGLETON;
    public AudioSource actualMusic;
    /// <summary>
    /// Gates track selection: every branch in Update clears it, so after one pick no other branch
    /// fires until something sets it back to true.
    /// </summary>
    public bool once = true;

    private string actualScene = null;

    private string SceneChanged;

    private int actualPhase;

    private AudioSource audioSource;

    public AudioSource SongToPlay;

    public float Speed;

    private bool transition;

    private void Awake()
    {
        if (SINGLETON == null)
        {
            SINGLETON = this;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Needs an AudioManager in the scene; the menu track is the first target.
        SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Menu");
        actualMusic = SongToPlay;
    }

    // Update is called once per frame
    void Update()
    {

        // The scene name is read again every frame, so the checks below follow scene loads.
        actualScene = SceneManager.GetActiveScene().name;

        if (actualScene == "MainMenu")
        {
            if (once)
            {
                transition = true;
                GetAudioSource();
                SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Menu");
                actualMusic = SongToPlay;
                once = false;
            }
        }

        if (actualScene == "OfficialGameScene")
        {
            if (ChangeScene.SINGLETON != null)
            {
                if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Cooking)
                {
                    if (once)
                    {
                        transition = true;
                        GetAudioSource();
                        FindObjectOfType<AudioManager>().Play("Jingle1");
                        SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Phase1");
                        actualMusic = SongToPlay;
                        once = false;
                    }
                }
            }
        }

        // These checks sit outside the scene-name tests, so they apply in any scene where
        // ChangeScene.SINGLETON exists.
        if (ChangeScene.SINGLETON != null)
        {
            if (ChangeScene.SINGLETON.CurrentScene == SceneMode.Baking)
            {

                if (once)
                {
                    transition = true;
                    GetAudioSource();
                    SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Phase2");
                    actualMusic = SongToPlay;
                    once = false;
                }
            }

            if (ChangeScene.SINGLETON.CurrentScene == 2)
            {
                if (once)
                {
                    transition = true;
                    GetAudioSource();
                    SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Phase3");
                    actualMusic = SongToPlay;
                    once = false;
                }
            }

            if (ChangeScene.SINGLETON.CurrentScene == 3)
            {
                if (once)
                {
                    transition = true;
                    GetAudioSource();
                    SongToPlay = FindObjectOfType<AudioManager>().ReturnAudioSource("Phase4");
                    actualMusic = SongToPlay;
                    once = false;
                }
            }
        }


        TransitionFadeMusic();

    }


    /// <summary>
    /// Keeps the last playing AudioSource found on this object; if none is playing, the earlier
    /// value stays.
    /// </summary>
    public void GetAudioSource()
    {

        AudioSource[] sources = gameObject.GetComponents<AudioSource>();
        foreach (AudioSource s in sources)
        {
            if (s.isPlaying)
            {
                audioSource = s;
            }
        }
    }

    public void TransitionFadeMusic()
    {

        if (transition)
        {

            // Expects at least five AudioSource components on this object and fades only the first
            // five.
            for (int i = 0; i < 5; i++)
            {
                AudioSource[] sources = gameObject.GetComponents<AudioSource>();
                if (sources[i] != SongToPlay)
                {
                    sources[i].volume -= Speed;
                }
            }
            // Example with Speed 0.2 and the target starting at volume 0: it goes 0.2, 0.4, 0.6,
            // so the third frame passes 0.5 and ends the fade.
            SongToPlay.volume += Speed;

            if (SongToPlay.volume > 0.5f)
            {
                transition = false;
            }
        }
    } 
}
