/*
 * Keeps the ball still with gravity off at the position it had when Start ran, until Launch gives
 * it a velocity. ResetBall returns it there and clears inPlay so it can be launched again.
 */
using UnityEngine;

public class BowlingBall : MonoBehaviour
{
  private Vector3 launchVelocity;
  private Rigidbody rigidBody;
  private AudioSource audioSource;
  public bool inPlay = false;
  private Vector3 startPosition;

  // Use this for initialization
  void Start()
  {
    rigidBody = GetComponent<Rigidbody>();
    rigidBody.useGravity = false;
    startPosition = transform.position;
    audioSource = GetComponent<AudioSource>();
  }

  public void Launch(Vector3 velocity)
  {
    // Later launches are ignored while the ball rolls, so a second swipe cannot change its
    // velocity mid-throw.
    if (inPlay)
      return;
    inPlay = true;
    rigidBody.velocity = velocity;
    rigidBody.useGravity = true;
    audioSource.Play();
  }

  public bool InPlay()
  {
    return inPlay;
  }

  public void StopBall()
  {
    rigidBody.velocity = Vector3.zero;
    rigidBody.useGravity = false;
    audioSource.Stop(); 
  }

  public void ResetBall()
  {
    inPlay = false;
    rigidBody.useGravity = false;
    rigidBody.velocity = Vector3.zero;
    rigidBody.angularVelocity = Vector3.zero;
    transform.rotation = Quaternion.Euler(0, 0, 0);
    transform.position = startPosition;
    audioSource.Stop();
  }
}
