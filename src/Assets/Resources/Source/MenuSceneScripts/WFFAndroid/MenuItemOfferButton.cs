/*
 * Shows a price on a level's offer button. While auto-disabling is on, it deactivates the button
 * at the end of any frame in which a touch's ray misses it, so a tap elsewhere dismisses it.
 */
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemOfferButton : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh _priceLabel;

        private bool _autoDisabling = true;
        public bool AutoDisabling { get { return _autoDisabling; } }

        public void SetVisual(int price)
        {
            _priceLabel.text = price.ToString();
        }

        /// <summary>
        /// Runs on every frame that has any touch, not only when a touch begins. A ray that hits
        /// this object keeps it active; a hit on anything else, or no hit at all, deactivates it.
        /// </summary>
        void LateUpdate()
        {
            if (!AutoDisabling)
            {
                return;
            }

            if (IsTouched())
            {
                var screenPos = GetClickPos();
                var ray = Camera.main.ScreenPointToRay(screenPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Instance ids identify the hit object, so a hit on a child collider also
                    // counts as a miss.
                    if (hit.collider.gameObject.GetInstanceID() != gameObject.GetInstanceID())
                    {
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public void SetAutoDisabling(bool isActive)
        {
            _autoDisabling = isActive;
        }

        private bool IsTouched()
        {
            if (Input.touchCount > 0)
            {
                return true;
            }
            return false;
        }

        private Vector3 GetClickPos()
        {
            return Input.GetTouch(0).position;
        }
    }
}
