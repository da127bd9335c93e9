/*
 * Ids of the playable levels, three of them WFF ones.
 */
namespace Com
{
    public enum GameLevelId
    {
        GameLevel1,
        GameLevel2,
        GameLevel3,
        GameLevelNewYear,
        GameWFF1,
        GameWFF2,
        GameWFF3
    }
}
