/*
 * Tap object that picks up an inventory item in three steps. The first action moves the scene
 * object to the world origin under the inventory's pickup waypoint and scales it up. The second
 * action, or a 2 s timer, sends it toward PomogatorWp while fading and adds the item. 0.3 s later
 * the object completes and hides its scene object. Static events mark the start and end, and on
 * ligth difficulty a second item type can replace the configured one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
    public class PickUpObject : TapQuestObject
    {
        /// <summary>
        /// Raised on the first action, before the move to the centre begins.
        /// </summary>
        public static event Action OnStartPickUp;
        /// <summary>
        /// Raised from SetComplete after State is Complete and the scene object is hidden.
        /// </summary>
        public static event Action OnEndPickUp;
        
        [SerializeField] private InventoryObjectType _inventoryObjectType;

        [SerializeField] private bool _isLigthObjectType;
        [SerializeField] private InventoryObjectType _inventoryObjectTypeLigth;
        private InventoryObjectType _objectType
        {
            // The replacement applies only when the flag is set and the difficulty is ligth.
            get { return _isLigthObjectType && BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth? _inventoryObjectTypeLigth : _inventoryObjectType; }
        }
        private InventoryObject _inventoryObject;

        [SerializeField] private List<GameObject> _shadows = new List<GameObject>();
        [SerializeField] private Vector3 _onPickUpSize = new Vector3(3f, 3f, 1f);
        [SerializeField] protected float _toScreenCenterMoveTime = 0.5f;
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        private PickUpState _currentState = PickUpState.state1;

        protected override void OnLoaded()
        {
            // Resolved at load time, so the difficulty current then decides the item type.
            _inventoryObject = InventoryDictionary.GetInventoryObject(_objectType);
            if (SceneObject != null)
            {
                // Collects sprites for the fade, leaving out sprites whose own GameObject is in
                // the shadow list.
                _sprites = SceneObject.GetComponentsInChildren<tk2dSprite>().Where(a =>
                    (_shadows.FindIndex(b => b == a.gameObject) < 0)).ToList();
            }
        }

        protected override void OnAction()
        {
            // The onComplete2 sound and the OnClick hook run on every action, even in state3 where
            // nothing else happens.
            PlaySound(QuestObjectSoundType.onComplete2);
            OnClick();
            switch (_currentState)
            {
                case PickUpState.state1:
                {
                    if (OnStartPickUp != null)
                    {
                        OnStartPickUp();
                    }
                    GoToCenterScreen();
                    _currentState = PickUpState.state2;
                    break;
                }
                case PickUpState.state2:
                {
                    // A second tap skips the timer; Hide checks for state3, so the pending timed
                    // call does nothing later.
                    Hide();
                    _currentState = PickUpState.state3;
                    break;
                }
                default:
                    return;
            }
        }

        private enum PickUpState
        {
            state1,
            state2,
            state3,
        }

        private void GoToCenterScreen()
        {
            _shadows.ForEach(a => a.SetActive(false));
            SceneObject.transform.parent = BaseInventoryManager<InventoryManager>.Instance.PickUpedObjectsWp;
            // Every transform under the scene object, including the root, is moved to layer 8.
            SceneObject.GetComponentsInChildren<Transform>().ToList().ForEach(a => { a.gameObject.layer = 8; });
            LeanTween.move(SceneObject.gameObject, Vector3.zero, _toScreenCenterMoveTime);
            LeanTween.scale(SceneObject.gameObject, _onPickUpSize, _toScreenCenterMoveTime);
            // Invoke calls Hide by name, so renaming that method breaks the timer.
            Invoke("Hide", 2f);
        }

        private void Hide()
        {
            // Stops the timer and a second tap from both hiding and adding the item twice.
            if (_currentState != PickUpState.state3)
            {
                _currentState = PickUpState.state3;
                LeanTween.move(SceneObject.gameObject,
                    BaseInventoryManager<InventoryManager>.Instance.PomogatorWp.position, 0.3f);
                LeanTween.scale(SceneObject.gameObject, new Vector3(0.2f, 0.2f, 1f), 0.3f);

                _sprites.ForEach(a => a.HideToAlpha(0.3f, null));
                // Completion waits for the 0.3 s tweens, while the item is added straight away.
                Invoke("SetComplete", 0.3f);
                AddToInventory(_inventoryObject);
                OnPickUp();
            }
        }

        /// <summary>
        /// Subclasses can override how the picked item is stored.
        /// </summary>
        protected virtual void AddToInventory(InventoryObject inventoryObject)
        {
            BaseInventoryManager<InventoryManager>.Instance.AddToInventory(inventoryObject, -1);
        }

        private void SetComplete()
        {
            // Going through State sends completion notices and saves before the scene object is
            // deactivated.
            State = QuestObjectState.Complete;
            SceneObject.gameObject.SetActive(false);
            if (OnEndPickUp != null)
            {
                OnEndPickUp();
            }
        }

        protected virtual void OnPickUp()
        {
        }

        protected virtual void OnClick()
        {
        }

        protected override void LoadComplete()
        {
            // A Complete object loaded from save only hides its scene object; with none, the
            // GameObject name is logged and nothing else happens.
            if (SceneObject == null)
            {
                Debug.Log(gameObject.name);
                return;
            }
            SceneObject.gameObject.SetActive(false);
        }

        /// <summary>
        /// onComplete plays when State becomes Complete, and onComplete2 plays on each tap.
        /// </summary>
        protected override List<QuestObjectSound> GetDefaultSounds()
        {
            return new List<QuestObjectSound>()
            {
                new QuestObjectSound(QuestObjectSoundType.onComplete, "DefaultPickUp2"),
                new QuestObjectSound(QuestObjectSoundType.onComplete2, "DefaultPickUp"),
            };
        }
    }
}
