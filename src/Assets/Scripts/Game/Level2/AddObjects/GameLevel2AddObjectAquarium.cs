/*
 * Sets up an aquarium's visuals from its add-on object condition, which is restored after a level
 * load. Condition 0, and any value not listed, shows the mud sprites, activates the off object,
 * uses the first water color and hides the waterline. Conditions 1 and 2 clear the mud, switch to
 * the on object and show the waterline, and they differ only in water color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2AddObjectAquarium : AbstractAddObject
    {
        [SerializeField]
        private List<tk2dSprite> _mudSprites = new List<tk2dSprite>();
        [SerializeField]
        private GameObject _offGO;
        [SerializeField]
        private GameObject _onGO;
        [SerializeField]
        private tk2dSprite _water;        
        [SerializeField]
        private tk2dSprite _waterline;
        [SerializeField]
        private Color _waterColor1;
        [SerializeField]
        private Color _waterColor2;        
        [SerializeField]
        private Color _waterColor3;

        protected override void LoadObjectCondition()
        {
            switch (Condition)
            {
            // Unlisted values such as -1 or 3 land here, so they look like the initial state.
            default:
                _mudSprites.ForEach(a => a.SetAlpha(1f, 0f));
                _offGO.SetActive(true);
                _onGO.SetActive(false);
                _water.color = _waterColor1;
                _waterline.SetAlpha(0f, 0);
                break;
            case 1:
                _mudSprites.ForEach(a => a.SetAlpha(0f, 0f));
                _offGO.SetActive(false);
                _onGO.SetActive(true);
                _water.color = _waterColor2;
                _waterline.SetAlpha(1f, 0f);
                break;
            case 2:
                _mudSprites.ForEach(a => a.SetAlpha(0f, 0f));
                _offGO.SetActive(false);
                _onGO.SetActive(true);
                _water.color = _waterColor3;
                _waterline.SetAlpha(1f, 0f);
                break;
            }

        }
    }
}
