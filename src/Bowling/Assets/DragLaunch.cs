using UnityEngine;

//This script requires the BowlingBall to be on it (due to the RequireComponent command)
[RequireComponent(typeof(BowlingBall))]
public class DragLaunch : MonoBehaviour
{

  private BowlingBall ball;
  private PinSetter pinSetter;
  private BowlMaster bowlMaster;
  private float startTime;
  private float endTime;
  private Vector3 dragStart;
  private Vector3 dragEnd;
  /// <summary>
  /// Forward speed is held between minSpeedZ and maxSpeedZ, sideways speed within plus or minus
  /// maxSpeedX.
  /// </summary>
  private float minSpeedZ = 10.0f;
  private float maxSpeedZ = 18.0f;
  private float maxSpeedX = 0.8f;
  /// <summary>
  /// The sideways drag in pixels that counts as one full lane width.
  /// </summary>
  private float laneWidth = 200f;


  void Start()
  {
    ball = GetComponent<BowlingBall>();
    pinSetter = FindObjectOfType<PinSetter>();
    bowlMaster = FindObjectOfType<BowlMaster>();
  }

  void Update()
  {
    if (bowlMaster.GameOver())
      return;
    if (!pinSetter.IsPinSetterReady()) 
      return;
    // Tilting works only while the ball is still in hand: left button steps left, right button
    // steps right, otherwise the tablet tilt.
    if (!bowlMaster.IsBallOutOfPlay())
    {
      Vector3 dir;
      if (Input.GetMouseButtonDown(0))
      {
        dir = CheckMouseTilt(-1);
      }
      else if (Input.GetMouseButtonDown(1))
      {
        dir = CheckMouseTilt(1);
      }
      else
      {
        dir = TiltByTablet();
      }
      if (dir != Vector3.zero)
      {
        TiltLane(dir);
      }
    }
  }

  //This function is kinematic for the ball in that we tell the transform where to go.
  public void MoveStart(float xNudge)
  {
    if (bowlMaster.GameOver())
      return;
    if (ball.inPlay)
      return;
    if (!pinSetter.IsPinSetterReady())
      return;
    // Keeps the ball within 0.5 of the lane's centre; a nudge that would pass it is dropped whole,
    // not cut short.
    if (Mathf.Abs(ball.transform.position.x + xNudge) > 0.5f)
      return;
    ball.transform.Translate(new Vector3(xNudge, 0, 0)); 
  }

  public void DragStart()
  {
    if (bowlMaster.GameOver())
      return;
    if (!pinSetter.IsPinSetterReady())
      return;
    if (ball.inPlay)
      return;
    dragStart = Input.mousePosition;
    startTime = Time.time;
  }

  public void DragEnd()
  {
    if (ball.inPlay)
      return;
    if (!pinSetter.IsPinSetterReady())
    {
      ResetDrag();
      return;
    }
    dragEnd = Input.mousePosition;
    endTime = Time.time;
    //The most simple check ever. If they swiped upwards
    if (dragEnd.y - dragStart.y <= 0)
    {
      ResetDrag();
      return;
    }
    //The release has to be a little bit of an upward swipe.  This way you can put the ball where you
    //want it, and then just click and release.
    Vector3 dir;
    float dragDuration = endTime - startTime;
    //As y increases, time decreases.
    //The change in X is scaled by the lane width and the drag duration.
    float speedX = (dragEnd.x - dragStart.x) / laneWidth * maxSpeedX / dragDuration;
    // Example: 60 pixels up in 0.5 s gives 60, which clamps to 18; a zero duration gives infinity,
    // which clamps to 18 too.
    float speedZ = 0.5f * (dragEnd.y - dragStart.y) / dragDuration;
    dir = new Vector3(Mathf.Clamp(speedX, -maxSpeedX, maxSpeedX), 0f, Mathf.Clamp(speedZ, minSpeedZ, maxSpeedZ));
    ball.Launch(dir);
    // Slow motion for the roll; BowlMaster.Bowl sets the scale back to 1.
    Time.timeScale = 0.5f;
  }

  private void ResetDrag()
  {
    dragStart = Vector3.zero;
    dragEnd = Vector3.zero;
    startTime = 0;
    endTime = 0;
  }

  private Vector3 CheckMouseTilt(float tiltAmount)
  {
    if (!bowlMaster.IsBallOutOfPlay())
    {
      // Units per second; TiltLane scales it by the frame time.
      return new Vector3(0.25f * tiltAmount, 0.0f, 0.0f);
    }
    return Vector3.zero;
  }

  // https://developer.android.com/reference/android/hardware/SensorEvent.html#values
  // https://developer.android.com/guide/topics/sensors/sensors_motion.html#sensors-motion-accel
  // https://developer.android.com/reference/android/hardware/SensorManager.html#AXIS_MINUS_X
  // https://developer.android.com/reference/android/hardware/SensorManager.html#getRotationMatrix(float[],%20float[],%20float[],%20float[])
  private Vector3 TiltByTablet()
  {
    Vector3 v = Vector3.zero;
    // accelerometer gives us gravity vector - device stationary
    v.x = Input.acceleration.x;
    // Only x is set, so this caps the tablet tilt at 1 either way.
    if (v.sqrMagnitude > 1.0f)
      v.Normalize();
    return v;
  }

  // This function controls the lane movement from right to left. 
  private void TiltLane(Vector3 dir)
  {
    // Move the object according to the accelerometer vector, scaled by the frame time
    dir *= Time.deltaTime;
    if (Mathf.Abs(ball.transform.position.x + dir.x) > 0.5f)
      return;
    // World space keeps the step along the lane's x axis whatever the ball's rotation.
    ball.transform.Translate(dir, Space.World);
  }
}
