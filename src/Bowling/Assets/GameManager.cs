/*
 * Holds game-wide static state (total score, difficulty, a started flag) and routes scene changes
 * through LoadLevel. ResetGame does its setup only while gameStarted is false. StartGame and
 * LoadMainMenu clear that flag first, so a new game always gets a zero score and fresh music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
  private static LevelManager levelManager;
  private static MusicManager musicManager;
  private static float difficultyLevel;
  private static bool gameStarted;
  private static int maxGameLevel = 10;
  private static int totalScore;

  public static void StartGame()
  {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
    // Clearing the flag lets the ResetGame call below run its setup instead of returning early.
    gameStarted = false;
    ResetGame();
    LoadLevel("02_SpaceBowl3D");
  }

  //  Make this a static function to reset the level of the game.

  public static void ResetGame()
  {
    // LevelManager.Start calls this on every scene load, so this guard keeps the score from being
    // zeroed mid-game.
    if (gameStarted)
      return;
    PlayerPrefsManager.CheckSettings();
    ResetScore();
    musicManager = FindObjectOfType<MusicManager>();
    if (musicManager)
      musicManager.PlayBackgroundMusic();
    difficultyLevel = PlayerPrefsManager.GetDifficulty();
    gameStarted = true;
  }

  public static void EndGame()
  {
    GoogleAds.DisplayAd();
    LoadLevel("03a_GameOver");
  }

  public static void StopGame()
  {
    LoadMainMenu();
  }

  public static void LoadMainMenu()
  {
    gameStarted = false;
    ResetGame();
    LoadLevel("01a_Start");
  }

  public static void LoadLevel(string name)
  {
    SceneManager.LoadScene(name);
  }

  public static void LoadNextLevel()
  {
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
  }

  public static void QuitRequest()
  {
    GoogleAds.DestroyAd();
    Screen.sleepTimeout = SleepTimeout.SystemSetting;
    Application.Quit();
  }

  public static float GetDifficultyLevel()
  {
    return PlayerPrefsManager.GetDifficulty();
  }

  public static void DisplayAd()
  {
    GoogleAds.DisplayAd();
  }

  public static void ResetScore()
  {
    totalScore = 0;
  }

  public static void SetScore(int score)
  {
    totalScore = score;
  }

  public static int GetScore()
  {
    return totalScore;
  }

  public static bool IsHighScore()
  {
    // Compares the current total with the stored best and saves it when beaten. For example,
    // stored 150 and total 180 saves 180 and returns true, while a total of 150 returns false.
    int highScore = PlayerPrefsManager.GetHighScore();
    //to correct a big error which existed
    if (highScore > 300)
    {
      highScore = 0;
      PlayerPrefsManager.SetHighScore(0);
    }
    if (totalScore > highScore)
    {
      PlayerPrefsManager.SetHighScore(totalScore);
      return true;
    }
    return false;
  }

  // Open the website within the Web player
  public static void GotoWebSite()
  {
    Application.OpenURL("https://studio.example/games/spacebowl3d/");
  }

}
