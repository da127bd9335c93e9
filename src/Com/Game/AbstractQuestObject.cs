/*
 * Base for quest steps: it keeps a saved state (Unactive, Active or Complete) and, while Active
 * and available, hooks its scene object's OnAction event so each scene action reaches the virtual
 * OnAction. Awake registers the object with the serialization controller. OnLoadState copies the
 * saved state into the field, and when the controller raises OnLoadEnd the object marks itself
 * loaded and replays that state through LoadState and the Load* hooks without saving. Later
 * changes go through the State setter, which runs RefreshPartState (hookup, sounds, enter or exit
 * coroutine, completion notices) and then saves. Sounds are looked up in the inspector list first
 * and in the subclass defaults second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
    public abstract class AbstractQuestObject : MonoBehaviour
    {
        /// <summary>
        /// Raised with the finishing object each time a State change lands on Complete, before its
        /// scene object is unhooked or dependants are told.
        /// </summary>
        public static event Action<AbstractQuestObject> OnComplete;

        /// <summary>
        /// Key used to find this object's saved data in the serialization controller.
        /// </summary>
        public string Index;
        public bool IsRiddleOnLoadShow = true;
        public bool IsPraiseShow = true;
        public bool LigthShowRiddle = true;
        public bool LigthShowTip = true;
        /// <summary>
        /// When set, OnShowRiddle points the tutor hand at the scene object's TutorHandWp;
        /// otherwise it passes null.
        /// </summary>
        [SerializeField] private bool _isTutorObject = false;

        [SerializeField] private Transform _dedusWp;
        public Transform DedusWp
        {
            get { return _dedusWp; }
        }

        [SerializeField] protected string _riddleKey;
        public string RiddleKey
        {
            get { return _riddleKey;}
        }

        [SerializeField] protected string _tipKey;
        public string TipKey
        {
            get { return _tipKey; }
        }
        
        /// <summary>
        /// Each of these gets CompleteObject(this) when this object becomes Complete through the
        /// State setter; loading a saved Complete state does not notify them.
        /// </summary>
        [SerializeField]
        private List<AbstractQuestObject> _objectsToReportComplete = new List<AbstractQuestObject>();

        [SerializeField] public bool IsManualRiddleShow = false;

        /// <summary>
        /// Inspector sounds, searched before the defaults; PlaySound(int) indexes this list
        /// directly.
        /// </summary>
        [SerializeField] private List<QuestObjectSound> _sounds;
        private List<QuestObjectSound> _defaultSounds;

        /// <summary>
        /// Filled from GetDefaultSounds on first lookup and reused after that, so subclasses build
        /// their defaults once.
        /// </summary>
        private List<QuestObjectSound> DefaultSounds
        {
            get
            {
                if (_defaultSounds == null)
                {
                    _defaultSounds = GetDefaultSounds();
                }

                return _defaultSounds;
            }
        }

        /// <summary>
        /// Inspector starting state, overwritten by saved data in OnLoadState; writing the field
        /// directly skips the refresh and save that only the State setter performs.
        /// </summary>
        [SerializeField] protected QuestObjectState _state = QuestObjectState.Unactive;
        [SerializeField] protected AbstractSceneObject _sceneObject;

        /// <summary>
        /// World position of the scene object, captured when loading ends, for subclasses.
        /// </summary>
        protected Vector3 _startPos;

        /// <summary>
        /// Availability gate applied on top of the Active state; containers toggle it.
        /// </summary>
        private bool _isAvailibale = true;
        /// <summary>
        /// Stays false until OnLoadEnd arrives, so OnEnable does not hook the scene object before
        /// the state is known.
        /// </summary>
        private bool _isLoaded;

        public AbstractSceneObject SceneObject { get { return _sceneObject; } }

        public bool IsAvailibale
        {
            get { return _isAvailibale; }
            set
            {
                // Acts only on a real change: becoming available while Active hooks the scene
                // object, and anything else unhooks it. E.g. Active and set to false removes
                // Action; set back to true adds it again.
                if (_isAvailibale != value)
                {
                    SetStateSceneObject(value && _state == QuestObjectState.Active);
                    _isAvailibale = value;
                }
            }
        }

        public QuestObjectState State
        {
            get { return _state; }
            set
            {
                // Same-value writes are ignored, so refresh and save run once per real transition,
                // with the refresh first.
                if (_state != value)
                {
                    _state = value;
                    RefreshPartState();
                    SavePartState();
                }
            }
        }

        protected bool _isLigthDifficulty
        {
            // True when the quest manager's current difficulty is the ligth level.
            get { return BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth; }
        }

        private void Awake()
        {
            // Registration happens in Awake, before OnEnable and any load-end event.
            GameSceneSerializationController.Instance.SubscriptionQuestObject(this);
        }

        protected virtual void OnEnable()
        {
            // Subscribed on each enable; OnLoadComplite removes the handler after its first call.
            GameSceneSerializationController.OnLoadEnd += OnLoadComplite;

            // After loading, re-enabling an Active, available object hooks its scene object again,
            // since OnDisable unhooked it.
            if (_isLoaded && _sceneObject != null && _state == QuestObjectState.Active && _isAvailibale)
            {
                _sceneObject.OnAction += this.Action;
            }
        }

        protected virtual void OnDisable()
        {
            GameSceneSerializationController.OnLoadEnd -= OnLoadComplite;

            if (_sceneObject != null)
            {
                _sceneObject.OnAction -= this.Action;
            }
        }

        public void OnLoadState()
        {
            // Only the state field is restored here, with no refresh or save; the scene hookup
            // waits for LoadState. Missing data is logged and the inspector state kept.
            var savedData = GameSceneSerializationController.Instance.GetQuestObjectSavedData(this.Index);
            if (savedData != null)
            {
                _state = savedData.State;
            }
            else
            {
                Debug.LogException(new Exception("Missing saved data for " + this.name));
            }

            // OnLoaded runs whether or not saved data was found.
            OnLoaded();
        }

        public void OnLoadComplite()
        {
            // One-shot: later load-end broadcasts do not reload this object.
            GameSceneSerializationController.OnLoadEnd -= OnLoadComplite;
            _isLoaded = true;
            LoadObjectState();
        }

        protected virtual void LoadObjectState()
        {
            if (_sceneObject != null)
            {
                // Taken before LoadState so the Load* hooks see the position placed in the scene.
                _startPos = _sceneObject.transform.position;
            }

            LoadState();
        }

        private void SavePartState()
        {
            GameSceneSerializationController.Instance.SaveQuestObjectData(this);
        }

        private void RefreshPartState()
        {
            // Applies a live transition. Unactive unhooks; Active hooks when available, plays
            // onStart and starts EnterState; Complete is handled below.
            switch (_state)
            {
                case QuestObjectState.Unactive:
                {
                    SetStateSceneObject(false);
                    break;
                }
                case QuestObjectState.Active:
                {
                    if (_isAvailibale)
                    {
                        SetStateSceneObject(true);
                    }

                    OnEnterState();
                    break;
                }
                case QuestObjectState.Complete:
                {
                    // Static listeners hear of completion before the scene object is unhooked and
                    // before any dependent object is told.
                    if (OnComplete != null)
                    {
                        OnComplete(this);
                    }
                    SetStateSceneObject(false);
                    OnExitState();
                    // Dependants receive this object as the argument; groups and sequences use it
                    // to advance.
                    _objectsToReportComplete.ForEach(a => a.CompleteObject(this));
                    break;
                }
            }
        }

        /// <summary>
        /// Replays a loaded state through the Load* hooks instead of the enter and exit paths, so
        /// loading plays no sounds, starts no coroutines and sends no completion notices.
        /// </summary>
        private void LoadState()
        {
            switch (_state)
            {
                case QuestObjectState.Unactive:
                {
                    SetStateSceneObject(false);
                    LoadUnactive();
                    break;
                }
                case QuestObjectState.Active:
                {
                    if (_isAvailibale)
                    {
                        SetStateSceneObject(true);
                    }

                    LoadActive();
                    break;
                }
                case QuestObjectState.Complete:
                {
                    SetStateSceneObject(false);
                    LoadComplete();
                    break;
                }
            }
        }

        public void Action()
        {
            OnAction();
        }

        protected virtual void SetStateSceneObject(bool state)
        {
            // Without a scene object nothing is hooked; removing a handler that was never added
            // has no effect.
            if (_sceneObject != null)
            {
                if (state)
                {
                    _sceneObject.OnAction += Action;
                }
                else
                {
                    _sceneObject.OnAction -= Action;
                }
            }
        }

        protected void ShowRiddle()
        {
            BaseQuestManager.ShowGiudPhrase(this);
        }

        public void OnShowRiddle()
        {
            if (_isTutorObject)
            {
                // Reads _sceneObject.TutorHandWp, so a tutor object needs a scene object.
                BaseQuestManager.ShowTutorHand(_sceneObject.TutorHandWp);
            }
            else
            {
                BaseQuestManager.ShowTutorHand(null);
            }
        }

        private void OnEnterState()
        {
            PlaySound(QuestObjectSoundType.onStart);
            // The sound plays first; StartCoroutine needs the component's GameObject to be active.
            StartCoroutine(EnterState());
        }

        private void OnExitState()
        {
            PlaySound(QuestObjectSoundType.onComplete);
            StartCoroutine(ExitState());
        }

        /// <summary>
        /// The default enter and exit coroutines only wait a zero-length delay; subclasses put
        /// timed work in overrides.
        /// </summary>
        protected virtual IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);
        }

        protected virtual IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnAction()
        {
        }

        public virtual void CompleteObject(AbstractQuestObject questObject)
        {
        }

        protected virtual void LoadUnactive()
        {
        }

        protected virtual void LoadActive()
        {
        }

        protected virtual void LoadComplete()
        {
        }

        protected void PlaySound(int soundId)
        {
            // Indexes the inspector list directly, with no fallback to defaults.
            SoundItemManager.PlaySound(_sounds[soundId].SoundName, string.Empty, null);
        }

        protected void PlaySound(QuestObjectSoundType soundType)
        {
            QuestObjectSound sound = GetSound(soundType);
            // Does nothing when neither list holds the requested type.
            if (sound != null)
            {
                SoundItemManager.PlaySound(sound.SoundName, string.Empty, null);
            }
        }

        private QuestObjectSound GetSound(QuestObjectSoundType soundType)
        {
            // First match in the inspector list wins; defaults are consulted only on a miss.
            QuestObjectSound sound = _sounds.FirstOrDefault(a => a.SoundType == soundType);
            if (sound == null)
            {
                sound = DefaultSounds.FirstOrDefault(a => a.SoundType == soundType);
            }

            return sound;
        }

        protected virtual List<QuestObjectSound> GetDefaultSounds()
        {
            return new List<QuestObjectSound>();
        }
    }
}
