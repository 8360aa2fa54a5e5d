using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//ScoreDisplay fills the roll card: 21 roll boxes (two a frame, three in the tenth) and 10 frame totals.
public class ScoreDisplay : MonoBehaviour
{
  public Text[] rollTexts;
  public Text[] frameTexts;

  public void FillRollCard(List<int> rolls)
  {
    string[] marks = new string[21];
    int box = 0;
    int previous = 0;
    foreach (int pins in rolls)
    {
      //The tenth frame's third box is there only after a strike or a spare
      if (box > 20 || (box == 20 && marks[18] != "X" && marks[19] != "/"))
        break;
      //Is this the second ball at the same rack of pins?
      bool second = box < 18 ? box % 2 == 1 : box > 18 && marks[box - 1] != "X" && marks[box - 1] != "/";
      // Spare is tested before strike, so 0 then 10 shows "/" and not "X".
      if (second && previous + pins == 10)
        marks[box] = "/";
      else if (pins == 10)
        marks[box] = "X";
      else
        marks[box] = pins == 0 ? "-" : pins.ToString();
      //A strike in frames 1 to 9 leaves its frame's second box empty
      if (pins == 10 && box < 18 && !second)
        box++;
      box++;
      previous = pins;
    }
    for (int i = 0; i < rollTexts.Length; i++)
      rollTexts[i].text = marks[i] ?? "";

    List<int> frames = ScoreMaster.ScoreFrames(rolls);
    int total = 0;
    // Running totals; frames still waiting on bonus rolls stay blank.
    for (int i = 0; i < frameTexts.Length; i++)
    {
      frameTexts[i].text = "";
      if (i < frames.Count)
      {
        total += frames[i];
        frameTexts[i].text = total.ToString();
      }
    }
  }
}
