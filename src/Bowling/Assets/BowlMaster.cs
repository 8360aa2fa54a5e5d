using System.Collections.Generic;
using UnityEngine;

public class BowlMaster : MonoBehaviour
{

  private PinSetter pinSetter;
  private PinCounter pinCounter;
  private BowlingBall ball;
  private ScoreDisplay scoreDisplay;
  private bool ballOutOfPlay = false;
  private bool gameOver = false;
  //I created this int to keep track of the pins knocked down so I can calculate the score of the game.
  List<int> pinsKnockedDown = new List<int>();


  // Use this for initialization
  void Start()
  {
    pinSetter = FindObjectOfType<PinSetter>();
    pinCounter = FindObjectOfType<PinCounter>();
    ball = FindObjectOfType<BowlingBall>();
    scoreDisplay = FindObjectOfType<ScoreDisplay>();
    // Runs after the lookups above, since it uses every one of them.
    ResetGame();
  }

  public void ResetGame()
  {
    pinsKnockedDown.Clear();
    GameManager.ResetScore();
    scoreDisplay.FillRollCard(pinsKnockedDown);
    ball.ResetBall();
    pinSetter.RenewPins();
    gameOver = false;
    ballOutOfPlay = false;
  }

  // Update is called once per frame
  void Update()
  {

  }

  //Here is someting I missed. This is essentially the routing function.
  //It takes the return of any action such as tidying up the pins, spotting
  //some of the pins, and telling the ball to reset.
  public void Bowl(int pinFall)
  {
    // Undoes the half speed that DragLaunch sets when the ball is launched.
    Time.timeScale = 1.0f;

    // Set a game over bool here when the game has ended
    // and end the game if that is the case at the end of function call
    pinsKnockedDown.Add(pinFall);      
    // The roll is added first because NextAction, the card and the score all read the whole list.
    ActionMaster.Action nextAction = ActionMaster.NextAction(pinsKnockedDown);
    pinSetter.PerformAction(nextAction);    
    scoreDisplay.FillRollCard(pinsKnockedDown);    
    int total = 0;
    // Frames still waiting on bonus rolls add nothing yet: [10, 3] scores 0 until the next roll.
    foreach(int score in ScoreMaster.ScoreFrames(pinsKnockedDown))
      total += score;
    GameManager.SetScore(total);

    if (nextAction == ActionMaster.Action.EndGame)
    {
      gameOver = true;
      pinSetter.SetPinSetterStatusColor("red");
      ballOutOfPlay = true;
      // Invoke finds EndGame by name, so renaming that method stops the game over scene from
      // loading.
      Invoke("EndGame", 5);  
      return;
    }
    ball.ResetBall();
    ballOutOfPlay = false;
  }

  public void SetBallOutOfPlay()
  {
    ballOutOfPlay = true;
    pinSetter.SetPinSetterStatusColor("black");
  }

  public bool IsBallOutOfPlay()
  {
    return ballOutOfPlay;
  }

  public bool GameOver()
  {
    return gameOver;
  }

  public void EndGame()
  {
    GameManager.EndGame();
  }
}
