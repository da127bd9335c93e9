/*
 * Base for a draggable tool part that sits in the inventory panel and acts on scene objects of
 * type T. Update drives a drag in two phases: while _onPanel it only checks whether the part has
 * left the panel, and afterwards it scrolls the room near the edges and times how long each
 * matching object stays under the part. GetAllHitSceneObjects finds candidates by casting, the
 * virtual GetComparedSceneObjects filters them, and InstrumentAction runs either after
 * FocusTargetTime of hovering or on drop. A drop with no target goes to OnFaultAction, which
 * returns the part to its slot.
 */
namespace Com
{
    using System.Collections.Generic;
    using System.Linq;
    using Com.Game;
    using UnityEngine;

    public class BasePanelPartInstrument<T> : BasePanelObject where T : MonoBehaviour
    {
        private const int IdleState = 0;
        private const int DragState = 1;
        private const int ActionState = 2;
        private const string StateAnimatorParamName = "State";
        /// <summary>
        /// Seconds a matching object must stay under the part before InstrumentAction fires without
        /// a drop.
        /// </summary>
        private const float FocusTargetTime = 1.5f;
        [SerializeField] protected Transform _checkTargetPoint;
        [SerializeField] protected float _checkTargetRadius = 0.5f;
        [SerializeField] protected bool _isSelfTransformCast;
        [SerializeField] protected GameObject _animatedObj;
        [SerializeField] protected Vector3 _animatedObjOffset;
        protected Animator _animator;
        protected Transform _touchWP;
        protected Transform _instanceTransform;
        protected bool _onPanel = true;
        protected List<PanelPartInstrumentFocusTimeData> _sceneObjectsFocusTime = new List<PanelPartInstrumentFocusTimeData>();

        /// <summary>
        /// Entries to remove are collected here first, because removing from _sceneObjectsFocusTime
        /// inside its own foreach would throw.
        /// </summary>
        protected List<PanelPartInstrumentFocusTimeData> _sceneObjectsFocusTimeForDelete = new List<PanelPartInstrumentFocusTimeData>();

        public override bool DragEnabled
        {
            // Reads false while BaseQuestManager.LockState is set, whatever was last assigned; the
            // setter also switches the drag component and collider so a disabled part cannot be
            // touched.
            get { return _isDragAvalibal && !BaseQuestManager.LockState; }
            set
            {
                _isDragAvalibal = value;
                _dragItem.enabled = value;
                GetComponent<Collider>().enabled = value;
            }
        }

        protected override void OnAwake()
        {
            _instanceTransform = transform;
            if (_animatedObj != null)
            {
                _animator = _animatedObj.GetComponent<Animator>();
            }
            // Parts start undraggable with transparent sprites; the panel's SetState shows and
            // enables them.
            DragEnabled = false;
            _sprites.ForEach(a => a.SetAlpha(0f));
        }

        protected void SetAnimatorState(int state)
        {
            if (_animator != null)
            {
                _animator.SetInteger(StateAnimatorParamName, state);
            }
        }

        protected override void StartDrag()
        {
            OnStartDrag();
            SetAnimatorState(DragState);
            // Each drag starts in the on-panel phase, so CheckPanel runs again until the part
            // leaves the panel.
            _onPanel = true;
            // The touch anchor is created once as a child of the part and reused; GetTouchPos
            // reads its z, so it must exist before that call.
            if (_touchWP == null)
            {
                GameObject touchWp = new GameObject("touchWp");
                touchWp.transform.parent = _instanceTransform;
                _touchWP = touchWp.transform;
            }
            _touchWP.position = GetTouchPos();

            MoveTweenObjToPos(_touchWP.localPosition + _animatedObjOffset);

            PanelPartDragEvent(PanelPartState.startDrag);
        }

        protected override void EndDrag()
        {
            // When dragging is off, for example under a quest lock, no target is looked up, but
            // OnEndDrag still runs.
            if (DragEnabled)
            {
                List<T> sceneObjs = GetComparedSceneObjects(GetAllHitSceneObjects());
                if (sceneObjs.Count > 0)
                {
                    T sceneObject = sceneObjs[0];
                    if (sceneObject != null)
                    {
                        InstrumentAction(sceneObject);
                    }
                    else
                    {
                        OnFaultAction();
                    }
                }
                else
                {
                    OnFaultAction();
                }
            }

            OnEndDrag();
        }

        protected void GoToStartPos(bool toPomogator)
        {
            IsDrag = false;
            SetAnimatorState(IdleState);
            if (!toPomogator)
            {
                LeanTween.moveLocal(gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.linear);
            }
            else
            {
                // The helper point is found by tag and converted into the parent's local space for
                // moveLocal; on arrival the part snaps back to its slot and is hidden at once.
                LeanTween.moveLocal(gameObject, _instanceTransform.parent.InverseTransformPoint(GameObject.FindGameObjectWithTag("PomogatorWp").transform.position), 0.2f)
                    .setEase(LeanTweenType.linear)
                    .setOnComplete(() =>
                                       {
                                           _instanceTransform.localPosition = Vector3.zero;
                                           HidePanelObject(0f);
                                       });
            }

            MoveTweenObjToPos(Vector3.zero);
        }

        protected virtual void OnStartDrag()
        {
        }

        protected virtual void OnEndDrag()
        {
        }

        protected virtual List<T> GetComparedSceneObjects(List<T> sceneObjects)
        {
            // The base returns nothing, so without an override every drop ends in OnFaultAction
            // and hovering never triggers an action.
            return new List<T>();
        }

        protected virtual void InstrumentAction(T sceneObject)
        {
        }

        protected virtual void EndUsePanelPart()
        {
        }

        protected virtual void OnFaultAction()
        {
            GoToStartPos(false);
            PanelPartDragEvent(PanelPartState.endDrag);
        }

        private void Update()
        {
            if (IsDrag)
            {
                if (_onPanel)
                {
                    CheckPanel();
                    return;
                }
                CheckWorldBorderMove();
                OnGameDragUpdate();
            }
        }

        protected virtual void OnGameDragUpdate()
        {
            List<T> sceneObjs = GetAllHitSceneObjects();
            // With no hits at all the timers are kept as they are; with hits but none matching
            // they are cleared.
            if (sceneObjs.Count > 0)
            {
                List<T> comparedSceneObjs = GetComparedSceneObjects(sceneObjs);
                if (comparedSceneObjs.Count > 0)
                {
                    if (_sceneObjectsFocusTime.Count > 0)
                    {
                        foreach (var focusData in _sceneObjectsFocusTime)
                        {
                            // T is a class type, so FirstOrDefault yields null when the timed
                            // object is no longer under the part.
                            if (comparedSceneObjs.FirstOrDefault(a => a == focusData.SceneObject) == null)
                            {
                                _sceneObjectsFocusTimeForDelete.Add(focusData);
                            }
                        }
                    }
                    _sceneObjectsFocusTimeForDelete.ForEach(a => _sceneObjectsFocusTime.Remove(a));
                    _sceneObjectsFocusTimeForDelete.Clear();

                    foreach (T sceneObject in comparedSceneObjs)
                    {
                        PanelPartInstrumentFocusTimeData data = _sceneObjectsFocusTime.FirstOrDefault(a => a.SceneObject == sceneObject);
                        if (data == null)
                        {
                            // A new entry starts with whatever FocusTime its constructor sets and
                            // grows by Time.deltaTime on later frames; at 60 frames a second, 1.5
                            // seconds is about 90 frames.
                            _sceneObjectsFocusTime.Add(new PanelPartInstrumentFocusTimeData(sceneObject));
                        }
                        else
                        {
                            data.FocusTime += Time.deltaTime;
                        }
                    }

                    PanelPartInstrumentFocusTimeData targetObject =
                        _sceneObjectsFocusTime.FirstOrDefault(a => a.FocusTime >= FocusTargetTime);

                    if (targetObject != null)
                    {
                        // Only the first entry past the limit acts, then all timers are cleared so
                        // timing starts over.
                        InstrumentAction(targetObject.SceneObject as T);
                        _sceneObjectsFocusTime.Clear();
                    }
                }
                else
                {
                    _sceneObjectsFocusTime.Clear();
                }
            }
        }

        protected virtual void CheckWorldBorderMove()
        {
            // Past 7.5 units from x = 0 the room scrolls toward that side: x = 8 passes +1, x = -9
            // passes -1.
            if (Mathf.Abs(_instanceTransform.position.x) > 7.5f)
            {
                RoomScrollableArea.Instance.MoveFromItemBorder(Mathf.Sign(_instanceTransform.position.x));
            }
        }

        private void CheckPanel()
        {
            if (_checkTargetPoint == null)
            {
                _checkTargetPoint = _instanceTransform;
            }

            // Both capsule ends are the same point, so this is a sphere of _checkTargetRadius cast
            // from z = -100 for 300 units along the check point's forward axis.
            Vector3 castPoint = new Vector3(_checkTargetPoint.position.x, _checkTargetPoint.position.y, -100);
            // Find returns a default RaycastHit with no collider when nothing tagged
            // InventoryPanel was hit.
            RaycastHit panelHit = Physics.CapsuleCastAll(castPoint, castPoint, _checkTargetRadius, _checkTargetPoint.forward, 300).ToList().Find(a => a.collider.CompareTag("InventoryPanel"));

            if (panelHit.collider == null)
            {
                _onPanel = false;
                // Raised once per drag, since _onPanel stays false until the next StartDrag.
                PanelPartDragEvent(PanelPartState.awayFromPanel);
            }
        }

        private List<T> GetAllHitSceneObjects()
        {
            if (_checkTargetPoint == null)
            {
                _checkTargetPoint = _instanceTransform;
            }

            List<T> sceneObjects = GetHitSceneObjectPerTransform(_checkTargetPoint);

            // When enabled, the part's own position is cast as well and its hits are merged
            // without duplicates.
            if (_isSelfTransformCast && _checkTargetPoint != _instanceTransform)
            {
                List<T> selfTransformHitSceneObjects = GetHitSceneObjectPerTransform(_instanceTransform);
                if (selfTransformHitSceneObjects.Count > 0)
                {
                    foreach (T sceneObject in selfTransformHitSceneObjects)
                    {
                        if (sceneObjects.Find(a => a == sceneObject) == null)
                        {
                            sceneObjects.Add(sceneObject);
                        }
                    }
                }
            }
            return sceneObjects;
        }

        private List<T> GetHitSceneObjectPerTransform(Transform checkTargetPoint)
        {
            Vector3 castPoint = new Vector3(checkTargetPoint.position.x, checkTargetPoint.position.y, -200);
            List<RaycastHit> hits = Physics.CapsuleCastAll(castPoint, castPoint, _checkTargetRadius, checkTargetPoint.forward, 1000).ToList();

            List<T> checkSceneObjectList = new List<T>();

            if (hits.Count == 0)
            {
                return checkSceneObjectList;
            }

            foreach (RaycastHit item in hits)
            {
                // Any hit tagged GameGUI discards all results, so a part over game UI never
                // targets scene objects.
                if (item.collider.CompareTag("GameGUI"))
                {
                    return new List<T>();
                }
                // Every component of type T on a hit transform is added, so one object can give
                // several entries.
                var checkObjectList = item.transform.GetComponents<T>().Where(a => a != null).ToList();

                if (checkObjectList.Count > 0)
                {
                    checkSceneObjectList.AddRange(checkObjectList);
                }
            }
            return checkSceneObjectList;
        }

        protected Vector3 GetTouchPos()
        {
            // Reads the first touch, so a touch must be active; z comes from the touch anchor.
            Vector3 worldTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            return new Vector3(worldTouchPos.x, worldTouchPos.y, _touchWP.position.z);
        }

        protected void MoveTweenObjToPos(Vector3 newPos)
        {
            if (_animatedObj != null)
            {
                // Cancels the running tween on the animated object so the newest target wins.
                LeanTween.cancel(_animatedObj);
                LeanTween.moveLocal(_animatedObj, newPos, 0.2f).setEase(LeanTweenType.linear);
            }
        }

        protected void DestroyInstrument()
        {
            // After 0.2 seconds the part shrinks to zero over 0.5 seconds and is then deactivated,
            // not destroyed.
            LeanTween.scale(gameObject, Vector3.zero, 0.5f)
                .setDelay(0.2f)
                .setEase(LeanTweenType.linear)
                .setOnComplete(() => gameObject.SetActive(false));
        }
    }
}
