/*
 * Generic singleton base for an inventory that keeps a helper object (the pomogator) and the
 * inventory panel in step with drags of panel parts. Drag phases arrive through the static
 * BasePanelObject.OnPanelPartDrag event, and OnPanelPartDrag turns them into panel hides, helper
 * moves and a delayed EndDrag coroutine. _isForcedHide and _awayFromPanel carry what happened
 * earlier in a drag to its end. Subclasses supply InventoryCount and InventoryChangeState; the
 * base count is 0, so until it is overridden ShowHideInventory never opens the panel.
 */
namespace Com
{
    using System.Collections;
    using DG.Tweening;
    using UnityEngine;

    public class BaseInventoryManager<T> : MonoBehaviour where T : MonoBehaviour
    {
        private const string AddNewItemPomogatorAnim = "AddNewItem";
        /// <summary>
        /// Set in Awake to this instance cast to T, which is null if the subclass is not a T; a
        /// later Awake of another manager replaces it.
        /// </summary>
        public static T Instance;

        public Transform PickUpedObjectsWp;
        public Transform PomogatorWp;

        [SerializeField] protected Animator _pomogatorAnimator;
        [SerializeField] protected GameObject _pomogator;
        [SerializeField] protected Transform _pomogatorShowPos;
        [SerializeField] protected Transform _pomogatorHidePos;
        [SerializeField] protected BaseInventoryPanel _panel;
        protected bool _isForcedHide;
        protected bool _awayFromPanel;

        public virtual int InventoryCount
        {
            get { return 0; }
        }

        public virtual bool IsInventoryEmpty
        {
            get { return true; }
        }

        protected virtual void OnEnable()
        {
            // Subscribed only while enabled and removed in OnDisable, so a disabled manager gets
            // no drag phases.
            BasePanelObject.OnPanelPartDrag += OnPanelPartDrag;
        }

        protected virtual void OnDisable()
        {
            BasePanelObject.OnPanelPartDrag -= OnPanelPartDrag;
        }

        private void Awake()
        {
            Instance = this as T;
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }

        #region Pomogator Tween

        protected void PomogatorAnim()
        {
            _pomogatorAnimator.SetTrigger(AddNewItemPomogatorAnim);
        }

        public void ShowPomogator(float time)
        {
            // A time of 0 places the helper at once; any other value tweens it there over that
            // many seconds.
            if (time == 0)
            {
                _pomogator.transform.position = _pomogatorShowPos.position;
            }
            else
            {
                LeanTween.move(_pomogator, _pomogatorShowPos.position, time);
            }
        }

        public void HidePomogator(float time = 0.2f)
        {
            if (time == 0)
            {
                _pomogator.transform.position = _pomogatorHidePos.position;
            }
            else
            {
                LeanTween.move(_pomogator, _pomogatorHidePos.position, time);
            }
        }

        public void MovePomogatorToPos()
        {
            // Stops any show or hide tween still running on the helper so it cannot keep moving it
            // after this move starts.
            LeanTween.cancel(_pomogator);
            // One step per full group of five items: 4 items give 0, 7 give 1, 12 give 2; each
            // step puts the helper 4.26 units further left of the show point, so 12 items give x
            // minus 8.52.
            float pFactor = Mathf.Floor((float) InventoryCount/5);

            LeanTween.move(_pomogator,
                new Vector3(_pomogatorShowPos.position.x + pFactor*-4.26f, _pomogatorShowPos.position.y,
                    _pomogatorShowPos.position.z), 0.2f);
        }

        protected void PanelForcedHide()
        {
            _isForcedHide = true;
            InventoryPanelHide();
            HidePomogator(0.2f);
        }

        protected IEnumerator EndDrag(bool withUse, float delay)
        {
            // endDragUse passes 1 second here and endDrag passes 0.
            yield return new WaitForSeconds(delay);
            if (InventoryCount > 0)
            {
                // Dropped without use: the helper returns beside the items, and the panel reopens
                // if the drag had left it.
                if (!withUse)
                {
                    MovePomogatorToPos();
                    if (_awayFromPanel)
                    {
                        InventoryPanelShow();
                    }
                }
                else
                {
                    // After a use the helper goes beside the items only if the panel was not
                    // force-hidden during this drag; otherwise it goes to its plain show point.
                    if (!_isForcedHide)
                    {
                        MovePomogatorToPos();
                    }
                    else
                    {
                        ShowPomogator(0.2f);
                    }
                }
            }
            else
            {
                ShowPomogator(0.2f);
            }
            // Cleared on every run, so a forced hide affects only the drag it happened in.
            _isForcedHide = false;
        }

        #endregion

        protected void OnPanelPartDrag(PanelPartState partState)
        {
            switch (partState)
            {
                case PanelPartState.startDrag:
                    _awayFromPanel = false;
                    break;
                case PanelPartState.awayFromPanel:
                    _awayFromPanel = true;
                    PanelForcedHide();
                    break;
                case PanelPartState.endDrag:
                    StartCoroutine(EndDrag(false, 0f));
                    break;
                case PanelPartState.endDragUse:
                    StartCoroutine(EndDrag(true, 1f));
                    break;
            }
        }

        protected void InventoryPanelShow()
        {
            _panel.SetState(true);
        }

        protected void InventoryPanelHide()
        {
            _panel.SetState(false);
        }

        public void ShowHideInventory()
        {
            // Closing always sends the helper to its show point; opening needs at least one item
            // and then shifts the helper by the item count.
            if (_panel.IsShowed)
            {
                InventoryChangeState(false);
                _panel.SetState(false);
                ShowPomogator(0.2f);
            }
            else if (InventoryCount > 0)
            {
                InventoryChangeState(true);
                _panel.SetState(true);
                MovePomogatorToPos();
            }
        }

        protected virtual void InventoryChangeState(bool state)
        {
        }
    }
}
