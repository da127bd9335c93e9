/*
 * Turns the active scene's name into a LevelId. Enum.Parse throws ArgumentException for a scene
 * not in the enum, such as Logo.
 */
using System;

namespace Com
{
  public static class LevelsDictionary
  {
    public static LevelId CurrentLevel
    {
      get { return GetLevelIdByName(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); }
    }

    public static LevelId GetLevelIdByName(string name)
    {
      return (LevelId)Enum.Parse(typeof(LevelId), name);
    }
  }
}
