using UnityEngine;

//PlayerPrefsManager keeps the game's options and high score in the PlayerPrefs.
public static class PlayerPrefsManager
{
  const string MASTER_VOLUME_KEY = "master_volume";
  const string DIFFICULTY_KEY = "difficulty";
  const string MUSIC_KEY = "music_key";
  const string HIGH_SCORE_KEY = "high_score";

  //The options of a first run, and of the Default button
  const float DEFAULT_VOLUME = 0.5f;
  const float DEFAULT_DIFFICULTY = 0.5f;
  const int DEFAULT_MUSIC = 0;

  //Writes the default of each option that hasn't been saved yet
  public static void CheckSettings()
  {
    // Only missing keys are written, so saved choices survive each call.
    if (!PlayerPrefs.HasKey(MASTER_VOLUME_KEY))
      SetMasterVolume(DEFAULT_VOLUME);
    if (!PlayerPrefs.HasKey(DIFFICULTY_KEY))
      SetDifficulty(DEFAULT_DIFFICULTY);
    if (!PlayerPrefs.HasKey(MUSIC_KEY))
      SetMusicKey(DEFAULT_MUSIC);
  }

  /// <summary>
  /// The high score is left untouched.
  /// </summary>
  public static void SetDefault()
  {
    SetMasterVolume(DEFAULT_VOLUME);
    SetDifficulty(DEFAULT_DIFFICULTY);
    SetMusicKey(DEFAULT_MUSIC);
  }

  public static float GetMasterVolume()
  {
    // PlayerPrefs returns 0 for a missing key, so these getters read 0 until CheckSettings or a
    // setter has run.
    return PlayerPrefs.GetFloat(MASTER_VOLUME_KEY);
  }

  public static void SetMasterVolume(float volume)
  {
    PlayerPrefs.SetFloat(MASTER_VOLUME_KEY, volume);
  }

  public static float GetDifficulty()
  {
    return PlayerPrefs.GetFloat(DIFFICULTY_KEY);
  }

  public static void SetDifficulty(float difficulty)
  {
    PlayerPrefs.SetFloat(DIFFICULTY_KEY, difficulty);
  }

  public static int GetMusicKey()
  {
    return PlayerPrefs.GetInt(MUSIC_KEY);
  }

  public static void SetMusicKey(int key)
  {
    PlayerPrefs.SetInt(MUSIC_KEY, key);
  }

  public static int GetHighScore()
  {
    // With no stored high score this reads 0, so the first positive score is a high score.
    return PlayerPrefs.GetInt(HIGH_SCORE_KEY);
  }

  public static void SetHighScore(int score)
  {
    PlayerPrefs.SetInt(HIGH_SCORE_KEY, score);
  }
}
