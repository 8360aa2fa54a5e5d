using UnityEngine;

public class PinSweeper : MonoBehaviour
{
    // Use this for initialization
	void Start ()
  {	}

  // Update is called once per frame
  void Update()
  { }

  public void OnTriggerEnter( Collider col)
  {
    //pins that enter the trigger are removed from the game
    if (col.gameObject.GetComponent<Pin>())
    {
      // Only objects carrying a Pin component are destroyed; anything else passes through.
      Destroy(col.gameObject);
      return;
    }
  }
}
