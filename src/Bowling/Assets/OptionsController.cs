using UnityEngine;
using UnityEngine.UI;

public class OptionsController : MonoBehaviour
{
  //Make some new variables for our sliders
  public Slider volumeSlider, difficultySlider, musicSlider;
  private MusicManager musicManager;
  private int lastMusicChoice;
  // Use this for initialization
  void Start()
  {
    //With Player Prefs, we can store variables about the game without needing to import a save file
    //We can get and store our volume, difficulty, and music choice
    //We can get the music manager and store it.
    musicManager = FindObjectOfType<MusicManager>();
    //This function loads our options or initializes them if we haven't saved any yet.
    PlayerPrefsManager.CheckSettings();
    //This is how we set the sliders in our scene scene based on the options that were
    //previously saved, be it from the default values set earlier, to the last modification
    volumeSlider.value = PlayerPrefsManager.GetMasterVolume();
    difficultySlider.value = PlayerPrefsManager.GetDifficulty();
    musicSlider.value = PlayerPrefsManager.GetMusicKey();
    // Remembered so that Update switches tracks only when the slider's whole number changes, not
    // every frame.
    lastMusicChoice = (int)musicSlider.value;

  }

  // Update is called once per frame
  //This function will use the slider to set the sound and to switch the track
  //when the music choice changes.
  void Update()
  {
    // The volume is heard live as the slider moves, but it is stored only by SaveOptions.
    if (musicManager)
      musicManager.SetVolume(volumeSlider.value);
    // The cast truncates, so 1.9 picks track 1.
    if (lastMusicChoice != (int)musicSlider.value)
    {
      lastMusicChoice = (int)musicSlider.value;
      if (musicManager)
        musicManager.PlayMusic(lastMusicChoice);
    }
  }

  //This is useful if someone messes up their options, and we want to give them a quick
  //way of entering the defaults
  public void SetDefault()
  {
    // Writes the defaults to the prefs at once, without SaveOptions; the slider change then lets
    // Update switch to the default track.
    PlayerPrefsManager.SetDefault();
    volumeSlider.value = PlayerPrefsManager.GetMasterVolume();
    difficultySlider.value = PlayerPrefsManager.GetDifficulty();
    musicSlider.value = PlayerPrefsManager.GetMusicKey();
  }

  //This is the function that saves the options when you click the save options button.
  public void SaveOptions()
  {
    PlayerPrefsManager.SetMasterVolume(volumeSlider.value);
    PlayerPrefsManager.SetDifficulty(difficultySlider.value);
    // Truncates as Update does, so the stored track matches the one playing.
    PlayerPrefsManager.SetMusicKey((int)musicSlider.value);
  }

  public void GotoMainMenu()
  {
    GameManager.LoadMainMenu();
  }

  // Open the website within the Web player
  public void GotoWebSite()
  {
    GameManager.GotoWebSite();
  }

}
