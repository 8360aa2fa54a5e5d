using UnityEngine;

public class CameraControl : MonoBehaviour
{
  public BowlingBall ball;
  private Vector3 offset;

  // Use this for initialization
  void Start()
  {
    // The offset is fixed at start, so the camera keeps the same distance from the ball.
    offset = transform.position - ball.transform.position;
  }

  void Update()
  {
    if (!ball)
      return;
    //The camera stops following the ball at the back of the pin deck
    if (ball.transform.position.z <= 18.29f)
      transform.position = ball.transform.position + offset;
  }
}
