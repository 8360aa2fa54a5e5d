using UnityEngine;

public class Pin : MonoBehaviour
{
  //this is the position for staging rather than centering.
  private Vector3 startPosition;
  private float standingAngle = 15f;
  private Rigidbody rigidBody;
  private float distToRaise = 0.5f;

  //The last position is used to check whether the pin is still moving
  private Vector3 lastPosition;
  //In this case we have an Audio source attached to the Pins so that
  //pins make a collision sound when they hit a pin or the ball
  private AudioSource audioSource;

  // Use this for initialization
  void Start()
  {
    rigidBody = GetComponent<Rigidbody>();
    startPosition = transform.position;
    StagePin();
    audioSource = GetComponent<AudioSource>();
  }

  // Update is called once per frame
  void Update()
  {

  }

  //this might bean issue with the final result, but essentially we are saying if the pin is vertical, we will say it is standing and return true.
  //If the pin has been knocked over, then we will return false.
  public bool IsStanding()
  {
    Vector3 angles = transform.rotation.eulerAngles;
    // eulerAngles run from 0 to 360, so 350 folds to 10 below, a tilt of 10 either way.
    float tiltX = Mathf.Abs(angles.x);
    float tiltZ = Mathf.Abs(angles.z);
    if (tiltX > 180)
      tiltX = Mathf.Abs(360.0f - tiltX);
    if (tiltZ > 180)
      tiltZ = Mathf.Abs(360.0f - tiltZ);
    // Under 15 degrees on both x and z counts as standing; spin about y is ignored.
    if (tiltX < standingAngle && tiltZ < standingAngle)
    {
      return true;
    }
    return false;
  }

  //IsSteady compares the pin against its last position, and if the pin is not steady, it lets us know so the
  //game doesn't end while pins are still moving about.
  public bool IsSteady()
  {
    // Steady means it moved under 0.01 on every axis since the previous call, and each call moves
    // lastPosition on.
    float diffX = 0.01f;
    float diffY = 0.01f;
    float diffZ = 0.01f;
    if (Mathf.Abs(lastPosition.x - transform.position.x) < diffX)
    {
      if (Mathf.Abs(lastPosition.y - transform.position.y) < diffY)
      {
        if (Mathf.Abs(lastPosition.z - transform.position.z) < diffZ)
        {
          lastPosition = transform.position;
          return true;
        }
      }
    }
    lastPosition = transform.position;
    return false;
  }

  //Stages the pin at its start position.
  //Sets the rigidbody velocities to 0 and sets useGravity to false.  Gets the start position,
  //changes the y axis to the distToRaise variable, i.e. they are no longer on the ground, but
  //slightly off the ground, and move them back to their position
  public void StagePin()
  {
    rigidBody = GetComponent<Rigidbody>();
    rigidBody.useGravity = false;
    rigidBody.velocity = Vector3.zero;
    rigidBody.angularVelocity = Vector3.zero;
    Vector3 s = startPosition;
    // Raised by distToRaise with gravity off, so the pin hangs until LowerPin.
    s.y = distToRaise;
    transform.position = s;
  }
  //Raises a standing pin up from the deck
  public void RaisePin()
  {
    rigidBody = GetComponent<Rigidbody>();
    // Fallen pins stay on the deck for the swiper.
    if (!IsStanding())
      return;
    rigidBody.useGravity = false;
    rigidBody.velocity = Vector3.zero;
    rigidBody.angularVelocity = Vector3.zero;
    // Squared up first, so the Self-space Translate below moves straight up.
    transform.rotation = Quaternion.Euler(0, 0, 0);
    transform.Translate(new Vector3(0, distToRaise, 0));
  }

  //Once the pins are raised up, we will lower them in the next function call: PinSetter.LowerPins().
  public void LowerPin()
  {
    rigidBody = GetComponent<Rigidbody>();
    // Only pins hung with gravity off are lowered; a fallen pin would otherwise sink through the
    // deck.
    if (rigidBody.useGravity)
      return;
    rigidBody.velocity = Vector3.zero;
    rigidBody.angularVelocity = Vector3.zero;
    transform.Translate(new Vector3(0, -distToRaise, 0));
    rigidBody.useGravity = true;
  }

  //Plays the pin sound when the pin collides with another pin or the ball.
  private void OnCollisionEnter(Collision col)
  {
    if (col.gameObject.GetComponent<Pin>() || col.gameObject.GetComponent<BowlingBall>())
    {
      audioSource.Play();
    }
  }
}
