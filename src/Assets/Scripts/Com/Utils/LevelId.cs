/*
 * Scene names; LevelChanger and LevelsDictionary convert between these and scene names exactly.
 */
namespace Com
{
  public enum LevelId
  {
    MenuMain,
    MenuChooseLevel,
    Comics,
    GameLevel1,
    GameLevel2,
    GameLevel3,
    GameLevelNewYear,
    GameLevel1WFF,
    GameLevel2WFF,
    GameLevel3WFF,
    DeviceScene
  }
}
