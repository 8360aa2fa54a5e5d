using System.Collections.Generic;

//ScoreMaster scores each frame whose rolls, bonus rolls included, have come.
public static class ScoreMaster
{
  /// <summary>
  /// Returns each frame's own score, not running totals. Example: [10, 3, 4] gives [17, 7]; [10, 3]
  /// gives [].
  /// </summary>
  public static List<int> ScoreFrames(List<int> rolls)
  {
    List<int> frames = new List<int>();
    int i = 0;
    // Stops at ten frames, so tenth-frame bonus balls never start an eleventh.
    while (frames.Count < 10 && i < rolls.Count)
    {
      if (rolls[i] == 10)
      {
        //A strike counts the next two rolls
        if (i + 2 >= rolls.Count)
          break;
        frames.Add(10 + rolls[i + 1] + rolls[i + 2]);
        i++;
        continue;
      }
      if (i + 1 >= rolls.Count)
        break;
      int frameScore = rolls[i] + rolls[i + 1];
      if (frameScore == 10)
      {
        //A spare counts the next roll
        if (i + 2 >= rolls.Count)
          break;
        frameScore += rolls[i + 2];
      }
      frames.Add(frameScore);
      i += 2;
    }
    return frames;
  }
}
