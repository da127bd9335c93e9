/*
 * Adds no behaviour of its own; it uses UsePanelPartQuestObject as it stands.
 */
namespace Com.Game.Level2
{
    public class GameLevel2LampToAquarium : UsePanelPartQuestObject
    {
    }
}
