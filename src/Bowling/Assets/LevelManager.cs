using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
  //Our level manager needs this variable auoLoadNextLevelAfter so it knows how how long it needs to wait until
  //it loads the next level. If if the auoLoadNextLevelAfter variable is greater than 0, then it will load the next level
  public float autoLoadNextLevelAfter;
  //A public reference to our musicManager prefab.
  public MusicManager musicManager;

  // Use this for initialization
  void Start()
  {
    // Zero or negative turns auto-load off; Invoke finds LoadNextLevel by its string name, so a
    // rename breaks it.
    if (autoLoadNextLevelAfter > 0)
    {
      //invoke statement invokes the function given after a certain number of seconds.
      Invoke("LoadNextLevel", autoLoadNextLevelAfter);
    }
    // An existing MusicManager outlives scene loads, so only create one when none is found.
    MusicManager music = FindObjectOfType<MusicManager>();
    if (!music)
    {
      //so this line instantiates a prefab, the music manger, even if we haven't pressed play
      music = Instantiate(musicManager);
    }
    // Runs on every scene start that has a LevelManager.
    GameManager.ResetGame();
  }

  public void StartGame()
  {
    GameManager.StartGame();
  }

  public void QuitRequest()
  {
    GameManager.QuitRequest();
  }

  public void LoadLevel(string name)
  {
    GameManager.LoadLevel(name);
  }

  public void LoadNextLevel()
  {
    GameManager.LoadNextLevel();
  }

  public float GetDifficultyLevel()
  {
    return GameManager.GetDifficultyLevel();
  }

  public void SetGameOver()
  {
  }

  // Open the website within the Web player
  public void GotoWebSite()
  {
    GameManager.GotoWebSite();
  }
}
