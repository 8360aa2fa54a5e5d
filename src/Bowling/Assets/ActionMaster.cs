using System.Collections.Generic;

//ActionMaster tells the pin setter what to do after the last roll, by ten-pin rules.
public static class ActionMaster
{
  public enum Action { Tidy, Reset, EndTurn, EndGame };

  /// <summary>
  /// Needs at least one roll; an empty list throws at rolls[0]. Example: [3] gives Tidy, [3, 4] and
  /// [10] give EndTurn.
  /// </summary>
  public static Action NextAction(List<int> rolls)
  {
    int last = rolls.Count - 1;
    int i = 0;
    //Step over frames 1 to 9 until we reach the frame of the last roll
    for (int frame = 1; frame < 10; frame++)
    {
      if (rolls[i] == 10)
      {
        if (i == last)
          return Action.EndTurn;
        i++;
      }
      else
      {
        if (i == last)
          return Action.Tidy;
        if (i + 1 == last)
          return Action.EndTurn;
        i += 2;
      }
    }
    //The tenth frame, whose first ball is rolls[i]
    if (i == last)
      return rolls[i] == 10 ? Action.Reset : Action.Tidy;
    if (i + 1 == last)
    {
      if (rolls[i] == 10)
        return rolls[last] == 10 ? Action.Reset : Action.Tidy;
      // A spare in the tenth earns a third ball at a full rack.
      if (rolls[i] + rolls[last] == 10)
        return Action.Reset;
    }
    //Two balls with no mark, the third ball, or any roll after the game has ended
    return Action.EndGame;
  }
}
