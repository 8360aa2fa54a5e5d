using UnityEngine;
using UnityEngine.UI;

public class FinalScore : MonoBehaviour
{


  // Use this for initialization
  void Start()
  {
    Text myText = GetComponent<Text>();
    myText.text = "Game Over\n";
    if (GameManager.IsHighScore())
    {
      // This replaces the Game Over line; the score line is appended in either case.
      myText.text = "New High Score!\n";
      PlayerPrefsManager.SetHighScore(GameManager.GetScore());
    }
    myText.text = myText.text + "Score: " + GameManager.GetScore().ToString();
  }

  // Update is called once per frame
  void Update()
  { }
}
