using UnityEngine;
using UnityEngine.UI;

public class PinSetter : MonoBehaviour
{
  //empty game object of pin layouts
  public GameObject pinLayout;
  //pinSpot is the empty static object that has all of my tweaks to place pins on the decks.
  private GameObject pinSpot;
  private Animator anim;

  //This is the UI display text for the number of pins.
  public Text standingPinDisplay;
  private PinCounter pinCounter;
  private GameObject pinSwiper;
  private BowlMaster bowlMaster;

  // These are supposed to indicate the player whether or not the pinSpot is available
  // or not.
  private bool pinSetterReady = true;
  public Image arrowRight;
  public Image arrowLeft;

  // Use this for initialization
  void Start()
  {
    bowlMaster = FindObjectOfType<BowlMaster>();
    //pinSpot is the pinSpot object
    pinSpot = GameObject.Find("PinSpot");
    anim = GetComponent<Animator>();
    pinCounter = FindObjectOfType<PinCounter>();
    //Set the standingPinDisplay to green.
    SetPinSetterStatusColor("green");
    pinSwiper = GameObject.FindWithTag("Swiper");
  }

  // Update is called once per frame
  void Update()
  { }

  //Call this function to set the pin deck animations through the Animator triggers.
  public void PerformAction(ActionMaster.Action actionCode)
  {
    //Show the Pin Swiper, which is hidden again in LowerPins.
    pinSwiper.SetActive(true);
    // EndGame has no case: no animation starts and the swiper stays shown.
    switch (actionCode)
      {
        case ActionMaster.Action.Tidy :
          //essentially this calls the Animator to tidy up
          anim.SetTrigger("tidyTrigger");
          break;
        case ActionMaster.Action.Reset :
          //essentially (Re)-sets the pins through the Animator
          anim.SetTrigger("resetTrigger");                 
          break;
        //No real difference between EndTurn and Reset here as far as I can tell.
        case ActionMaster.Action.EndTurn:
          anim.SetTrigger("resetTrigger");          
          break;
      }
  }

  //When the ball enters the trigger, it is out of play.
  public void OnTriggerEnter(Collider col)
  {
    // A ball reaching this trigger is out of play, which starts PinCounter's settle checks.
    if(col.gameObject.GetComponent<BowlingBall>())
    {
      bowlMaster.SetBallOutOfPlay();
      return;
    }
  }

  //Pins that leave the trigger are destroyed; the ball that leaves it is stopped with StopBall().
  public void OnTriggerExit(Collider col)
  {
    //If Pin
    if (col.gameObject.GetComponent<Pin>())
    {
      // A destroyed pin no longer counts as standing, so pins swept out count as fallen.
      Destroy(col.gameObject);      
    }
    //If Bowling Ball
    else if (col.gameObject.GetComponent<BowlingBall>())
    {
      col.gameObject.GetComponent<BowlingBall>().StopBall();
    }
  }

  //RaisePins() raises every standing pin and turns off its gravity, so it is able to float.
  public void RaisePins()
  {
    foreach (Pin pin in FindObjectsOfType<Pin>())
    {
      // Pin.RaisePin skips fallen pins, so only standing ones are lifted.
      pin.RaisePin();
    }
  }

  //The sister function of RaisePins, lowers the pins, sets their
  //velocities to zero and turns useGravity back on.
  public void LowerPins()
  {
    foreach (Pin pin in FindObjectsOfType<Pin>())
    {
      pin.LowerPin();
    }
    pinCounter.UpdateDisplay();
    //Hide the pin swiper once the pins are down.
    pinSwiper.SetActive(false);
  }
  // Creates a new set of pins from the pin layout in the PinSpot,
  // then calls the LowerPins function to lower the pins themselves.
  public void RenewPins()
  {
    // Done first, so the next roll is counted against ten.
    pinCounter.Reset();
    foreach (Pin pin in pinLayout.GetComponentsInChildren<Pin>())
    {
      // Each copy's Start stages it raised with gravity off.
      Instantiate(pin, pinSpot.transform);
    }

    //calls the lower pins function after 0.5 seconds, i.e. 
    //waits for everything to be rendered/otherwise fixed up in space.
    Invoke("LowerPins", 0.5f);
  }

  public void SetPinSetterReady()
  {
    //Reset Pin Setter. It is now ready for pins again.
    pinSetterReady = true;
    SetPinSetterStatusColor("green");
  }

  public void SetPinSetterNotReady()
  {
    pinSetterReady = false;
    // DragLaunch reads IsPinSetterReady to block moves and launches while this is false.
    SetPinSetterStatusColor("red");
  }

   public bool IsPinSetterReady()
  {
    return pinSetterReady;
  }

  /// <summary>
  /// Any value other than "green" also shows red, so the "black" from BowlMaster shows red.
  /// </summary>
  public void SetPinSetterStatusColor(string col)
  {
    //essentially changes the UI controls around the arrows as well
    if (col == "green")
    {
      standingPinDisplay.color = Color.green;
      //Also set the left and right to green
      arrowRight.color = Color.green;
      arrowLeft.color = Color.green;
    }
    else if (col == "red")
    {
      standingPinDisplay.color = Color.red;
      //Also set the left and right to red
      arrowRight.color = Color.red;
      arrowLeft.color = Color.red;
    }
    else
    {
      standingPinDisplay.color = Color.red;
      //Also set the left and right to red
      arrowRight.color = Color.red;
      arrowLeft.color = Color.red;
    }
  }
}
