/*
 * Holds one serialized GameLevelState value and a list of scene objects, and switches every object
 * in that list on or off together. State exposes the value as read-only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    [Serializable]
    public class MenuItemState
    {
        [SerializeField]
        private GameLevelState _state;

        public GameLevelState State { get { return _state; } }

        public List<GameObject> StateObjects;

        public void EnableState()
        {
            SetObjectsState(true);
        }

        public void DisableState()
        {
            SetObjectsState(false);
        }

        private void SetObjectsState(bool state)
        {
            // A null StateObjects list throws here. So does a destroyed or null entry, once the
            // loop reaches it.
            foreach (var item in StateObjects)
            {
                item.SetActive(state);
            }
        }
    }
}
