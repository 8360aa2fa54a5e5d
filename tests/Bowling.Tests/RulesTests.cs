/*
 * Checks ActionMaster, ScoreMaster, ScoreDisplay and PlayerPrefsManager directly on hand-built
 * roll lists, without the host.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Action = ActionMaster.Action;

//The engine stand-in is one static world: the tests take turns in it
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//The ten-pin rules and the settings that the game rests on
public class RulesTests
{
  //Nine open frames of 1 and 1, then the given balls
  static List<int> Tenth(params int[] balls)
  {
    // The 18 ones fill frames 1 to 9, so the given balls start at index 18, the tenth frame.
    return Enumerable.Repeat(1, 18).Concat(balls).ToList();
  }

  [Fact]
  public void NextActionFollowsTenPinRules()
  {
    Assert.Equal(Action.EndTurn, ActionMaster.NextAction([10]));
    Assert.Equal(Action.Tidy, ActionMaster.NextAction([3]));
    Assert.Equal(Action.EndTurn, ActionMaster.NextAction([3, 4]));
    Assert.Equal(Action.Reset, ActionMaster.NextAction(Tenth(10)));
    Assert.Equal(Action.Reset, ActionMaster.NextAction(Tenth(10, 10)));
    // In the tenth, a strike followed by 3 leaves pins standing, so the rack is tidied; 7 then 3
    // is a spare and resets for the bonus ball.
    Assert.Equal(Action.Tidy, ActionMaster.NextAction(Tenth(10, 3)));
    Assert.Equal(Action.Reset, ActionMaster.NextAction(Tenth(7, 3)));
    Assert.Equal(Action.EndGame, ActionMaster.NextAction(Tenth(7, 2)));
    Assert.Equal(Action.EndGame, ActionMaster.NextAction(Tenth(7, 3, 5)));
    //after the game's end
    Assert.Equal(Action.EndGame, ActionMaster.NextAction(Tenth(7, 2, 0, 0)));
  }

  [Fact]
  public void ScoreFramesCountsBonusesOnceTheyHaveCome()
  {
    // Strike, 3, 4 scores 10 + 3 + 4 = 17, then 7; a spare's frame waits for one more roll, and a
    // strike's frame waits for two.
    Assert.Equal(new[] { 17, 7 }, ScoreMaster.ScoreFrames([10, 3, 4]));
    Assert.Equal(new[] { 15 }, ScoreMaster.ScoreFrames([7, 3, 5]));
    Assert.Empty(ScoreMaster.ScoreFrames([10, 3]));
    // Twelve strikes make ten frames of 30; the loop stops at ten frames, so the bonus balls add
    // no frames.
    Assert.Equal(300, ScoreMaster.ScoreFrames(Enumerable.Repeat(10, 12).ToList()).Sum());
    Assert.Equal(10, ScoreMaster.ScoreFrames(Tenth(1, 1, 5)).Count);
  }

  [Fact]
  public void RollCardMarksStrikesSparesAndZeros()
  {
    ScoreDisplay card = new GameObject("ScoreDisplay").AddComponent<ScoreDisplay>();
    card.rollTexts = Enumerable.Range(0, 21).Select(i => new GameObject("Card").AddComponent<Text>()).ToArray();
    card.frameTexts = Enumerable.Range(0, 10).Select(i => new GameObject("Card").AddComponent<Text>()).ToArray();
    string Rolls() => string.Join(",", card.rollTexts.Select(t => t.text));

    card.FillRollCard(new List<int> { 10, 7, 3, 0, 5, 0, 10 }.Concat(Enumerable.Repeat(1, 10)).Concat([10, 3, 7]).ToList());
    // A strike leaves box 1 blank. A 3 after a 7, or a 10 after a 0, is written "/" because it is
    // a second ball. A zero is "-". The total is 20 + 10 + 5 + 11 + 5 × 2 + 20 = 76.
    Assert.Equal("X,,7,/,-,5,-,/,1,1,1,1,1,1,1,1,1,1,X,3,/", Rolls());
    Assert.Equal("76", card.frameTexts[9].text);
    card.FillRollCard(Tenth(5, 5, 10));
    Assert.EndsWith("5,/,X", Rolls());
    card.FillRollCard(Tenth(3, 4, 5));
    // An open tenth frame leaves its third box blank.
    Assert.EndsWith("3,4,", Rolls());
    card.FillRollCard([]);
    Assert.All(card.rollTexts.Concat(card.frameTexts), t => Assert.Equal("", t.text));
  }

  [Fact]
  public void CheckSettingsKeepsSavedValuesAndFillsMissingOnes()
  {
    // Engine.Reset clears the prefs. The saved 0.9 volume survives CheckSettings, while the
    // missing difficulty is filled with 0.5.
    Engine.Reset();
    PlayerPrefsManager.SetMasterVolume(0.9f);
    PlayerPrefsManager.CheckSettings();
    Assert.Equal(0.9f, PlayerPrefsManager.GetMasterVolume());
    Assert.Equal(0.5f, PlayerPrefsManager.GetDifficulty());
  }
}
