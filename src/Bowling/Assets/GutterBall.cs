using UnityEngine;

public class GutterBall : MonoBehaviour
{
  //This uses the bowlMaster to set the ball out of play.
  private BowlMaster bowlMaster;

  // Use this for initialization
  void Start()
  {
    bowlMaster = FindObjectOfType<BowlMaster>();
  }

  public void OnTriggerEnter(Collider col)
  {
    // Only the ball counts; pins entering the gutter are ignored.
    if (col.gameObject.GetComponent<BowlingBall>())
    {
      bowlMaster.SetBallOutOfPlay();
      return;
    }
  }


}
