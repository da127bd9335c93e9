/*
 * Swaps which of two renderers on a scene object is visible when BaseQuestManager raises a
 * lighting change. It listens only while enabled.
 */
using UnityEngine;

namespace Com.Game
{
    public class SceneObjectLightingChanger : MonoBehaviour
    {
        #region SerializeFields

        [SerializeField]
        private Renderer _leftSide;
        [SerializeField]
        private Renderer _rigthSide;

        #endregion

        #region MonoBehavior

        private void OnEnable()
        {
            BaseQuestManager.OnLightingChange += LightingChange;
        }

        private void OnDisable()
        {
            BaseQuestManager.OnLightingChange -= LightingChange;
        }
        #endregion

        #region Private Methods

        private void LightingChange(BaseQuestManager.LightingSide side)
        {
            // Light on the left hides the left renderer and shows the right one, and light on the
            // right does the reverse. Changes raised while this object is disabled are missed, so
            // the renderers keep their last state.
            switch (side)
            {
                case BaseQuestManager.LightingSide.left:
                    _leftSide.enabled = false;
                    _rigthSide.enabled = true;
                    break;

                case BaseQuestManager.LightingSide.right:
                     _leftSide.enabled = true;
                    _rigthSide.enabled = false;
                    break;
            }
        }

        #endregion
    }
}
