using UnityEngine;

public class PauseLevel : MonoBehaviour
{
  private bool isPaused = false;
  private GameObject pausePanel;
  private GameObject ButtonDisplay;

  void Start()
  {
    if (!pausePanel)
    {
      pausePanel = GameObject.Find("pausePanel");
    }
    pausePanel.SetActive(false);
    
    if (!ButtonDisplay)
    {
      ButtonDisplay = GameObject.Find("Buttons");
    }
  }
  void OnMouseDown()
  {
    isPaused = !isPaused;
    if (isPaused)
    {
      Time.timeScale = 0;
    }
    else
    {
      Time.timeScale = 1f;
    }
    pausePanel.SetActive(isPaused);
    ButtonDisplay.SetActive(!isPaused);
  }
}
