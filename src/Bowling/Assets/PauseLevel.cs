/*
 * Each click on this object's collider toggles pause, freezing time and showing the pause panel in
 * place of the Buttons object.
 */
using UnityEngine;

public class PauseLevel : MonoBehaviour
{
  private bool isPaused = false;
  private GameObject pausePanel;
  private GameObject buttonDisplay;

  void Start()
  {
    if (!pausePanel)
    {
      pausePanel = GameObject.Find("pausePanel");
    }
    // GameObject.Find finds only active objects, so the panel must start active for Start to find
    // it.
    pausePanel.SetActive(false);
    
    if (!buttonDisplay)
    {
      buttonDisplay = GameObject.Find("Buttons");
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
    buttonDisplay.SetActive(!isPaused);
  }
}
