using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
  private AudioSource audioSource;
  public AudioClip[] levelMusic;

  void Awake()
  {
    //Don't allow our MusicManager GameObject to get destroyed when a new scene loads
    DontDestroyOnLoad(gameObject);
  }

  // Use this for initialization
  void Start()
  {
    float vol = PlayerPrefsManager.GetMasterVolume();
    // A saved volume below 0.05 is stored as 0.25 in prefs, while this run plays at 0.2.
    if (vol < 0.05f)
    {
      PlayerPrefsManager.SetMasterVolume(0.25f);
      vol = 0.2f;
    }
    audioSource = GetComponent<AudioSource>();
    audioSource.volume = vol;

    //We can listen for new levels being loaded here.
    SceneManager.sceneLoaded += ChangeLevelMusic;
  }

  //This is the function that is called, using the listener above. Essentially it calls the 
  //PlayBackgroundMusic function
  private void ChangeLevelMusic(Scene scene, LoadSceneMode mode)
  {
    PlayBackgroundMusic();
  }

  public void PlayBackgroundMusic()
  {
    // Scene with build index 0 keeps whatever clip is already playing.
    if (SceneManager.GetActiveScene().buildIndex == 0)
      return;

    PlayMusic(PlayerPrefsManager.GetMusicKey());
  }

  public void PlayMusic(int index)
  {
    // PlayMusic can be called before Start has fetched the AudioSource.
    if (!audioSource)
    {
      audioSource = GetComponent<AudioSource>();
    }
    // Keys outside the array fall back to the first clip.
    if (index < 0 || index >= levelMusic.Length)
    {
      index = 0;
    }
    AudioClip clip = levelMusic[index];

    if (clip)
    {
      audioSource.clip = clip;
      audioSource.loop = true;
      audioSource.Play();
    }
  }

  public void SetVolume(float vol)
  {
    //clamp the values
    vol = Mathf.Clamp(vol, 0f, 1f);
    // Maps the 0 to 1 range onto 0 to 0.75, so 0.5 becomes 0.375.
    vol *= 0.75f;
    if (audioSource)
    {
      audioSource.volume = vol;
    }
  }

}
