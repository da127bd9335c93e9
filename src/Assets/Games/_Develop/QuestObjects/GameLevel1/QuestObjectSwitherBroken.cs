/*
 * Declares no members, so all behaviour comes from TapQuestObject.
 */
using UnityEngine;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectSwitherBroken : TapQuestObject
    {

    }
}
