/*
 * Holds the inventory panel's objects, shows, hides and enables them together, and keeps
 * instrument slots packed. SetState switches the panel collider and every object at once while
 * leaving dragged objects' drag state alone. SpawnIntrument adds new objects in the panel's
 * current state, and RefreshPos shifts filled slots down after one is freed.
 */
namespace Com
{
    using System.Collections.Generic;
    using System.Linq;
    using Com.Game;
    using UnityEngine;

    public class BaseInventoryPanel : MonoBehaviour
    {
        [HideInInspector] public bool IsShowed;
        [SerializeField] protected List<BasePanelObject> _panelObjects = new List<BasePanelObject>();
        [SerializeField] protected Transform _showWP;
        [SerializeField] protected Transform _hideWP;
        [SerializeField] protected Collider _panelCollider;
        [SerializeField] protected Vector3 _panelDeltaPos = new Vector3(-3, 0, 0);
        [SerializeField] protected List<InventoryWp> _inctrumentsWPs = new List<InventoryWp>();
        protected int _inventoryCounter;

        protected BasePanelObject SpawnIntrument(GameObject prefab, Transform parent)
        {
            GameObject panelPart = Instantiate(prefab);
            panelPart.transform.parent = parent;
            panelPart.transform.localPosition = Vector3.zero;
            BasePanelObject panelObj = panelPart.GetComponent<BasePanelObject>();
            // A part spawned while the panel is open is shown and made draggable at once to match
            // the others; the prefab must carry a BasePanelObject.
            if (IsShowed)
            {
                panelObj.ShowPanelObject(0.1f);
                panelObj.DragEnabled = true;
            }
            _panelObjects.Add(panelObj);
            return panelObj;
        }

        public void SetState(bool state)
        {
            IsShowed = state;
            _panelCollider.enabled = IsShowed;
            if (IsShowed)
            {
                _panelObjects.ForEach(a => a.ShowPanelObject(0.1f));
            }
            else
            {
                _panelObjects.ForEach(a => a.HidePanelObject(0.1f));
            }

            // Parts being dragged keep their drag state, so closing the panel does not cut off a
            // running drag.
            _panelObjects.Where(a =>  !a.IsDrag).ToList().ForEach(a => a.DragEnabled = IsShowed);
        }

        protected void PanelToPos(Vector3 newPos)
        {
            LeanTween.moveLocal(gameObject, newPos, 0.2f);
        }

        public void RefreshPos(int id)
        {
            // Each filled slot from id onward moves one slot down: with id 2 and slots [A, empty,
            // B, C], B goes to slot 1 and C to slot 2, giving [A, B, C, empty]. id must be at
            // least 1 because slot i - 1 is written.
            for (int i = id; i < _inctrumentsWPs.Count; i++)
            {
                if (!_inctrumentsWPs[i].IsEmpty)
                {
                    _inctrumentsWPs[i - 1].Object = _inctrumentsWPs[i].Object;
                    _inctrumentsWPs[i - 1].BreakingInnerStep = _inctrumentsWPs[i].BreakingInnerStep;
                    _inctrumentsWPs[i - 1].IsEmpty = false;

                    if (_inctrumentsWPs[i - 1].Object != null)
                    {
                        _inctrumentsWPs[i - 1].Object.GoToNewWp(_inctrumentsWPs[i - 1].Wp);
                    }
                    if (_inctrumentsWPs[i - 1].BreakingInnerStep != null)
                    {
                        _inctrumentsWPs[i - 1].BreakingInnerStep.GoToNewWp(_inctrumentsWPs[i - 1].Wp);
                    }

                    _inctrumentsWPs[i].IsEmpty = true;
                    _inctrumentsWPs[i].Object = null;
                    _inctrumentsWPs[i].BreakingInnerStep = null;
                }
            }
        }
    }
}
