/*
 * Exposes the text of one locker drum digit so the scroller can read it.
 */
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerDrumElement : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh _label;

        public string GetValue()
        {
            return _label.text;
        }
    }
}
