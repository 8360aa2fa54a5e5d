/*
 * Fills the attached Text with control instructions; on mobile platforms the steering line says to
 * tilt the device instead of clicking the mouse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Instructions : MonoBehaviour
{
  private Text myText;

  // Use this for initialization
  void Start()
  {
      myText = GetComponent<Text>();
      myText.text = "Use Green left and right arrow keys to position the ball before throwing.\n\nSwipe ball upwards to roll ball towards pins.\n\nClick Left or Right mouse to move ball in that direction after throw.";
      if (Application.isMobilePlatform)
      {
          myText.text = "Use Green left and right arrow keys to position the ball before throwing.\n\nSwipe ball upwards to roll ball towards pins.\n\nTilt Device Left or Right to control ball after throw.";
      }
  }

  // Update is called once per frame
  void Update()
  { }
}
