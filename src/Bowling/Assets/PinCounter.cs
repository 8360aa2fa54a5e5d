using UnityEngine;
using UnityEngine.UI;

public class PinCounter : MonoBehaviour
{
  //This variable is to count the number of standing pins.
  int lastStandingCount = -1;
  //lastChangeTime is used to determined if the pins are still moving, based on the acceptable time delay.
  private float lastChangeTime;
  //This is used by IsSteady to determine how many pins are steady
  private int steadyPins;
  //these are game managers
  private BowlMaster bowlMaster;
  private PinSetter pinSetter;
  //These are the UI displays for the number of pins.
  public Text standingPinDisplay;
  //We can start the player with the known conditions of 10 pins from the standing deck.
  private int lastSettledCount = 10;

  // Use this for initialization
  void Start()
  {
    bowlMaster = FindObjectOfType<BowlMaster>();
    pinSetter = FindObjectOfType<PinSetter>();
  }

  // Update is called once per frame
  void Update()
  {
    // Counting runs every frame once the ball is out of play, until Bowl resets it.
    if (bowlMaster.IsBallOutOfPlay())
    {
      CheckStanding(); // this essentially keeps looping until ready for a new throw.
      UpdateDisplay();
    }
  }

  public void UpdateDisplay()
  {
    int standingPins = CountStanding();
    standingPinDisplay.text = standingPins.ToString();
  }

  //Here is where the real pin counting occurs. Essentially this thing gets called from the Update()
  //function to see if there is any motion of these pins that is significant. If there is not signifcant
  //pin motion the results will be counted by PinsHaveSettled()
  private void CheckStanding()
  {
    // CountStanding also refreshes steadyPins, which the settle test below reads.
    int currentStanding = CountStanding();

    //Check for a change in the number of pins standing.
    if (currentStanding != lastStandingCount)
    {
      //Because there has been a change, set the lastChangeTime to the current time.
      lastChangeTime = Time.time;
      //How many pins are standing?
      lastStandingCount = currentStanding;
      return;
    }

    //How long the count must be unchanged while the pins are steady
    float settleTime = 2.0f;
    //After the timeout the pins are called settled regardless
    float timeout = 8f;
    //If enough time has elapsed since the last change, call the pins settled.
    if (Time.time - lastChangeTime > settleTime && steadyPins >= currentStanding)
    {
      // Settled when the count has held for over 2 s and at least as many pins are steady as
      // standing.
      PinsHaveSettled();
    }
    if (Time.time - lastChangeTime > timeout)
    {
      // After 8 s with no change in the count, the pins are settled even if still moving.
      PinsHaveSettled();
    }
  }

  //Called by the CheckStanding Function to check the pins
  private void PinsHaveSettled()
  {
    //Get the number of Standing Pins
    int standing = CountStanding();
    //let us know how many pins fell
    int fallenPins = lastSettledCount - standing;
    // The standing count after each roll, which the next roll's fall is measured from. Example: 10
    // to 7 bowls 3, then 7 to 5 bowls 2.
    lastSettledCount = standing;
    //Reset The Standing Count
    lastStandingCount = -1;
    //Set the pinSetter color back to green.
    pinSetter.SetPinSetterStatusColor("green");
    bowlMaster.Bowl(fallenPins);
  }

  public int CountStanding()
  {
    //This function essentially loops through all of the pins and counts how many standing
    //returns total tally in the end.  
    int standingCount = 0;
    steadyPins = 0;
    foreach (Pin pin in FindObjectsOfType<Pin>())
    {
      if (pin && pin.IsStanding()) standingCount++;
      //also counts the steady pins
      if (pin && pin.IsSteady()) steadyPins++;
    }
    return standingCount;
  }

  public void Reset()
  {
    // Called by RenewPins so that the next roll is measured against a full rack of ten.
    this.lastSettledCount = 10;
  }

}
