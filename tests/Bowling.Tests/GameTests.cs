/*
 * Drives the whole game through Host commands and checks what a player would see: scene changes,
 * music, options, ball controls, pin counting, the pin setter, pause and the final score. The
 * constructor clears GameManager's static gameStarted flag by reflection, sends Console output to
 * a StringWriter, and starts the host. Each test then feeds timed commands and reads the engine's
 * static state. Because that world is static, these tests rely on the assembly attribute in
 * RulesTests that runs tests one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

//The game as a player meets it, through the scenes as the example builds and runs them
public class GameTests
{
  readonly StringWriter output = new StringWriter();

  /// <summary>
  /// xUnit builds a new instance for each test, so this reset runs before every test.
  /// </summary>
  public GameTests()
  {
    //A fresh run of the game, as a new process would have it
    typeof(GameManager).GetField("gameStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    // Set before Host.Start so that anything printed while the first scene starts is captured too.
    Console.SetOut(output);
    Host.Start();
  }

  static string SceneName => SceneManager.GetActiveScene().name;
  /// <summary>
  /// Searches only objects active in the hierarchy, so a component on an inactive object gives
  /// null.
  /// </summary>
  static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
  /// <summary>
  /// Looked up on each use, so it follows whichever MusicManager the loaded scene holds.
  /// </summary>
  static AudioSource Music => Find<MusicManager>().GetComponent<AudioSource>();
  static Transform Ball => Find<BowlingBall>().transform;

  /// <summary>
  /// The splash is still up at 2.9 seconds and gone by 3.1, so a 3 second wait reaches the start
  /// menu before the click.
  /// </summary>
  static void StartGame()
  {
    Host.Run("wait 3");
    Host.Run("click start");
    Host.Run("wait 1");
  }

  [Fact]
  public void SplashIsSilentThenLoadsTheStartMenu()
  {
    // Music stays off for the whole splash and starts only once the game scene is loaded.
    Host.Run("wait 2.9");
    Assert.Equal("00_Splash", SceneName);
    Assert.False(Music.isPlaying);
    Host.Run("wait 0.2");
    Assert.Equal("01a_Start", SceneName);
  }

  [Fact]
  public void StartPlaysTheSavedMusicAndTheFadeInPanelHidesItself()
  {
    Host.Run("wait 3");
    Host.Run("click start");
    Assert.Equal("02_SpaceBowl3D", SceneName);
    Assert.True(Music.isPlaying);
    Assert.Equal(PlayerPrefsManager.GetMasterVolume(), Music.volume);
    // The clip is the levelMusic entry indexed by the saved music key.
    Assert.Same(Find<MusicManager>().levelMusic[PlayerPrefsManager.GetMusicKey()], Music.clip);
    GameObject panel = Find<FadeInPanel>().gameObject;
    Host.Run("wait 1");
    // An alpha strictly between 0.1 and 0.9 one second in shows a gradual fade; one second later
    // the panel is inactive.
    Assert.InRange(panel.GetComponent<Image>().color.a, 0.1f, 0.9f);
    Host.Run("wait 1");
    Assert.False(panel.activeSelf);
  }

  [Fact]
  public void WebsiteOpensTheAddressAndQuitEndsTheGame()
  {
    Host.Run("wait 3");
    Host.Run("click website");
    Assert.Contains("https://studio.example/games/spacebowl3d/", output.ToString());
    Host.Run("click start");
    // The game scene keeps the screen awake; quitting restores the system setting and destroys the
    // interstitial.
    Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    Host.Run("click quit");
    Assert.True(Application.hasQuit);
    Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    Assert.Contains("interstitial destroyed", output.ToString());
  }

  [Fact]
  public void OptionsShowChangeSaveAndRestoreTheSettings()
  {
    Host.Run("wait 3");
    Host.Run("click options");
    OptionsController options = Find<OptionsController>();
    // A first run gets CheckSettings' defaults, so the slider starts at 0.5.
    Assert.Equal(0.5f, options.volumeSlider.value);
    Host.Run("slider volume 0.2");
    // The music volume follows the slider before anything is saved; 3 is the number of decimal
    // places compared.
    Assert.Equal(0.15f, Music.volume, 3);
    Host.Run("slider music 1");
    Assert.Same(Find<MusicManager>().levelMusic[1], Music.clip);
    Host.Run("click save");
    Assert.Equal(0.2f, PlayerPrefsManager.GetMasterVolume());
    Assert.Equal(1, PlayerPrefsManager.GetMusicKey());
    // Default writes 0.5 and music key 0 back to PlayerPrefs and moves the sliders to match.
    Host.Run("click default");
    Assert.Equal(0.5f, options.volumeSlider.value);
    Assert.Equal(0, PlayerPrefsManager.GetMusicKey());
    Host.Run("click menu");
    Assert.Equal("01a_Start", SceneName);
  }

  [Fact]
  public void InstructionsShowTheDesktopText()
  {
    Host.Run("wait 3");
    Host.Run("click instructions");
    Assert.Contains("Click Left or Right mouse", Find<Instructions>().GetComponent<Text>().text);
  }

  [Fact]
  public void ArrowsNudgeTheBallOnlyWithinHalfAMetreAndBeforeTheThrow()
  {
    StartGame();
    Host.Run("click left");
    // One left click moves the ball 0.1. Eight right clicks from -0.1 would reach 0.7, but x stays
    // between 0.45 and 0.5, so the nudge is clamped. After a swipe launches the ball, left no
    // longer moves it.
    Assert.Equal(-0.1f, Ball.position.x, 3);
    for (int i = 0; i < 8; i++)
      Host.Run("click right");
    Assert.InRange(Ball.position.x, 0.45f, 0.5f);
    float x = Ball.position.x;
    // Swipe's last number is the pins knocked down: "swipe 0 100 1 7" leaves "3" standing and puts
    // "7" in the first roll box.
    Host.Swipe(0, 100, 1, 5);
    Host.Run("click left");
    Assert.Equal(x, Ball.position.x);
  }

  [Fact]
  public void UpwardSwipeLaunchesTheBallAndTheCameraFollowsToTheDeck()
  {
    StartGame();
    // Swipe returns whether the ball was launched; a swipe with a negative second value is
    // refused.
    Assert.False(Host.Swipe(0, -100, 0.5f, 5));
    Transform camera = Find<CameraControl>().transform;
    Vector3 offset = camera.position - Ball.position;
    Assert.True(Host.Swipe(100, 100, 1, 5));
    Vector3 velocity = Find<BowlingBall>().GetComponent<Rigidbody>().velocity;
    Assert.Equal(0.4f, velocity.x, 3);
    // A 100, 100 swipe over one second gives an x velocity of 0.4 and a z velocity of 18, and
    // halves the time scale.
    Assert.Equal(18f, velocity.z);
    Assert.Equal(0.5f, Time.timeScale);
    Host.Run("wait 1");
    // The camera keeps its z offset from the ball while it rolls, then stops by z 18.29 plus that
    // offset as the ball passes 19.
    Assert.Equal(offset.z, (camera.position - Ball.position).z, 3);
    Host.Run("wait 1.5");
    Assert.True(Ball.position.z > 19f);
    Assert.True(camera.position.z <= 18.29f + offset.z);
  }

  [Fact]
  public void MouseButtonsSteerTheRollingBall()
  {
    StartGame();
    Host.Swipe(0, 100, 1, 5);
    //Sideways along the lane, however the rolling ball has turned
    Ball.rotation = Quaternion.Euler(30, 90, 0);
    Host.Run("mouse 1");
    // Mouse 1 moves the ball toward +x and mouse 0 toward -x, while y stays at 0.
    Assert.True(Ball.position.x > 0);
    Assert.Equal(0, Ball.position.y, 3);
    Host.Run("mouse 0");
    Host.Run("mouse 0");
    Assert.True(Ball.position.x < 0);
  }

  [Fact]
  public void FallenPinsAreCountedAndBowled()
  {
    StartGame();
    Host.Run("swipe 0 100 1 7");
    Text display = Find<PinCounter>().standingPinDisplay;
    Assert.Equal("3", display.text);
    Assert.Equal(Color.green, display.color);
    Assert.Equal("7", Find<ScoreDisplay>().rollTexts[0].text);

    //Pins still sliding are counted only once they stand still
    Host.Swipe(0, 100, 1, 2);
    Pin[] pins = Object.FindObjectsOfType<Pin>();
    foreach (Pin pin in pins)
      pin.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
    // While the pins keep moving, eight seconds pass with the second box still blank; once they
    // stop, the count of 2 lands within five seconds.
    Host.Run("wait 8");
    Assert.Equal("", Find<ScoreDisplay>().rollTexts[1].text);
    foreach (Pin pin in pins)
      pin.GetComponent<Rigidbody>().velocity = Vector3.zero;
    Host.Run("wait 5");
    Assert.Equal("2", Find<ScoreDisplay>().rollTexts[1].text);
  }

  [Fact]
  public void GutterBallTakesTheBallOutOfPlay()
  {
    StartGame();
    // With 0 pins the ball is out of play half a second after the throw, before z 16, and the
    // standing display turns red.
    Host.Swipe(0, 100, 1, 0);
    Host.Run("wait 0.5");
    Assert.True(Ball.position.z < 16f);
    Assert.True(Find<BowlMaster>().IsBallOutOfPlay());
    Assert.Equal(Color.red, Find<PinCounter>().standingPinDisplay.color);
  }

  [Fact]
  public void PinSetterTidiesAfterTheFirstBallAndResetsAtTheFrameEnd()
  {
    StartGame();
    Host.Run("swipe 0 100 1 7");
    Pin[] pins = Object.FindObjectsOfType<Pin>();
    // Tidy leaves only the 3 standing pins, upright at y 0; the second ball ends the frame, and
    // Reset brings all 10 back.
    Assert.Equal(3, pins.Length);
    Assert.All(pins, p => Assert.True(p.IsStanding() && p.transform.position.y == 0));
    Host.Run("swipe 0 100 1 3");
    Assert.Equal(10, Object.FindObjectsOfType<Pin>().Length);

    PinSetter pinSetter = Find<PinSetter>();
    // While the setter isn't ready, a swipe is refused; a pin leaving the setter's trigger is
    // destroyed, so its implicit bool is false.
    pinSetter.SetPinSetterNotReady();
    Assert.False(Host.Swipe(0, 100, 1, 5));
    Pin pin = Find<Pin>();
    pinSetter.gameObject.SendMessage("OnTriggerExit", pin.GetComponent<Collider>());
    Assert.False(pin);
  }

  [Fact]
  public void PauseStopsTimeAndHidesTheButtonsUntilClickedAgain()
  {
    StartGame();
    Host.Run("click pause");
    // Pause sets the time scale to 0, shows the pause panel and hides the buttons; a second click
    // undoes all three.
    Assert.Equal(0, Time.timeScale);
    Assert.True(Host.pausePanel.activeSelf);
    Assert.False(Host.buttons.activeSelf);
    Host.Run("click pause");
    Assert.Equal(1, Time.timeScale);
    Assert.False(Host.pausePanel.activeSelf);
    Assert.True(Host.buttons.activeSelf);
  }

  //The README's sample game: each frame's roll card, the ad at the end and the new high score
  [Fact]
  public void SampleGameScoresTheRollsAndEndsOnANewHighScore()
  {
    // Plays the commands in sample-game.txt, read from the test assembly's folder. The first
    // frame's total of 20 is 10 for the strike plus the 7 and 3 that follow, and 39 adds the
    // spare's 10 plus the next 9.
    Host.Play(new StreamReader(Path.Combine(AppContext.BaseDirectory, "sample-game.txt")));
    string shown = output.ToString();
    Assert.Contains("rolls:  X  |7/ |9- |-8 |X  |X  |81 |6/ |X  |X7/", shown);
    Assert.Contains("totals: 20 |39 |48 |56 |84 |103|112|132|159|179", shown);
    Assert.Contains("interstitial shown", shown);
    // GetInt reads a missing high score as 0, so 179 is saved as a new high.
    Assert.Equal("New High Score!\nScore: 179", Find<FinalScore>().GetComponent<Text>().text);
    Assert.Equal(179, PlayerPrefsManager.GetHighScore());
  }

  [Fact]
  public void GameOverBelowTheHighScoreLeavesIt()
  {
    // A short wait lets the first scene start before the scores are set directly and the game over
    // scene is loaded.
    Host.Run("wait 0.1");
    PlayerPrefsManager.SetHighScore(200);
    GameManager.SetScore(150);
    SceneManager.LoadScene("03a_GameOver");
    Host.Run("wait 0.1");
    // A score of 150 is below the saved 200, so the text says Game Over and the high score stays
    // 200.
    Assert.Equal("Game Over\nScore: 150", Find<FinalScore>().GetComponent<Text>().text);
    Assert.Equal(200, PlayerPrefsManager.GetHighScore());
  }
}
