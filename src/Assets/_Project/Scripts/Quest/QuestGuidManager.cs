/*
 * Runs the in-game guide. It follows a serialized, ordered list of quest objects and treats the
 * first one that is not complete as the current target. For that target it plays localized voiced
 * phrases, with matching on-screen text and an optional guide character placed at the target's
 * waypoint. Completing a quest object can trigger a praise phrase and then, after a delay, the
 * next target's riddle or tip. The ShowPhrase coroutine uses _cachedKey to skip repeats and, on
 * the light difficulty, _cachedNextKey to chain a second phrase after the first sound ends.
 * Instance is set only once scene loading has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
    public class QuestGuidManager : AbstractGuid
    {
        /// <summary>
        /// Target alpha for the text background in ShowPhrase.
        /// </summary>
        private const float TextBackgroundAlpha = 0.5f;
        private const float MinShowTime = 1f;
        private const float GuidTextMeshShadowAlpha = 0.5f;
        /// <summary>
        /// Fade durations in seconds; HideGuidTime is also the pause between clearing one phrase
        /// and showing the next.
        /// </summary>
        public const float HideGuidTime = 0.1f;
        public const float ShowGuidTime = 0.2f;
        
        [SerializeField]
        private tk2dSlicedSprite _guidTextMeshBG;
        [SerializeField]
        private Transform _dedus;

        [SerializeField]
        private List<tk2dSprite> _dedusSprites;

        [SerializeField]
        private Transform _dedusShowEffectWp;
        [SerializeField]
        private GameObject _dedusShowEffectPrefab;

        public AbstractQuestObject CurrentGuidObject;
        public static QuestGuidManager Instance;

        [SerializeField]
        private List<AbstractQuestObject> _guidSequence = new List<AbstractQuestObject>();

        /// <summary>
        /// Key of the last phrase started; ShowPhrase skips a first phrase equal to it, and
        /// ShowRiddle clears it so a riddle can repeat.
        /// </summary>
        private string _cachedKey = "key";
        /// <summary>
        /// A delayed second phrase still plays only if its key equals this value when its wait
        /// ends.
        /// </summary>
        private string _cachedNextKey = "key";

        private void OnEnable()
        {
            AbstractQuestObject.OnComplete += OnCompleteQuestObject;
            GameSceneSerializationController.OnLoadEnd += OnLoad;
        }

        private void OnDisable()
        {
            AbstractQuestObject.OnComplete -= OnCompleteQuestObject;
            GameSceneSerializationController.OnLoadEnd -= OnLoad;
            Instance = null;
            // The list is serialized, so after this Clear a re-enabled manager has an empty
            // sequence and no current target.
            _guidSequence.Clear();
        }

        /// <summary>
        /// Runs after the scene save has loaded, so quest states are restored before the current
        /// target is chosen.
        /// </summary>
        private void OnLoad()
        {
            Instance = this;
            UpdateCurrentGuidObject();
            if (CurrentGuidObject != null && CurrentGuidObject.IsRiddleOnLoadShow)
            {
                ShowGuidPhrase(CurrentGuidObject);
            }
        }

        private void UpdateCurrentGuidObject()
        {
            CurrentGuidObject = _guidSequence.FirstOrDefault(a => a.State != QuestObjectState.Complete);
        }

        /// <summary>
        /// Completions are ignored when there is no current target. Praise is tried for any
        /// completed object, but the target advances only when the completed object is the current
        /// one.
        /// </summary>
        private void OnCompleteQuestObject(AbstractQuestObject questObject)
        {
            if (CurrentGuidObject != null)
            {
                var isPraise = ShowPraise(questObject);
                if (questObject == CurrentGuidObject)
                {
                    UpdateCurrentGuidObject();
                    StartCoroutine(NextGuidObject(isPraise));
                }
            }
        }

        /// <summary>
        /// Waits 4 s after a praise; otherwise ShowPhrase would find _isShowed set and stop the
        /// praise sound at once. Targets flagged IsManualRiddleShow are not shown here and wait for
        /// ShowRiddle.
        /// </summary>
        private IEnumerator NextGuidObject(bool isPraise)
        {
            if (isPraise)
            {
                yield return new WaitForSeconds(4f);
            }
            if (CurrentGuidObject != null && !CurrentGuidObject.IsManualRiddleShow)
            {
                ShowGuidPhrase(CurrentGuidObject);
            }
        }

        /// <summary>
        /// A praise key is chosen only for objects with IsPraiseShow. The current target gets
        /// guide-specific pick-up wording, and any other object gets praise only while no phrase is
        /// showing. Returns whether a praise phrase was requested.
        /// </summary>
        public bool ShowPraise(AbstractQuestObject questObject)
        {
            var praiseKey = string.Empty;
            if (questObject.IsPraiseShow)
            {
                if (CurrentGuidObject == questObject)
                {
                    if (questObject is Level3.GameLevel3BoltQuestObject)
                    {
                        praiseKey = QuestGuidCommonPhrases.GetGameLevel3Bolts();
                    }
                    else if (questObject is PickUpObject)
                    {
                        praiseKey = QuestGuidCommonPhrases.GetPraisePickUpWithGuide();
                    }
                    else
                    {
                        praiseKey = QuestGuidCommonPhrases.GetPraise();
                    }
                }
                else if(!_isShowed)
                {
                    if (questObject is Level3.GameLevel3BoltQuestObject)
                    {
                        praiseKey = QuestGuidCommonPhrases.GetGameLevel3Bolts();
                    }
                    else if (questObject is PickUpObject)
                    {
                        praiseKey = QuestGuidCommonPhrases.GetPraisePickUp();
                    }
                    else
                    {
                        praiseKey = QuestGuidCommonPhrases.GetPraise();
                    }
                }
            }

            if (string.IsNullOrEmpty(praiseKey))
            {
                return false;
            }
            else
            {
                ShowGuidPhrase(praiseKey);
                return true;
            }
        }

        /// <summary>
        /// Does nothing while a phrase is showing or when there is no target. On hard difficulty it
        /// plays the target's riddle or a common riddle; on other difficulties it prefers the tip
        /// and falls back to the riddle.
        /// </summary>
        public void ShowRiddle()
        {
            Debug.Log("Show riddle");
            if (CurrentGuidObject != null && !_isShowed)
            {
                // Emptying the cache lets the same phrase play again when the player asks for it
                // directly.
                _cachedKey = string.Empty;
                if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.hard)
                {
                    if(!string.IsNullOrEmpty(CurrentGuidObject.RiddleKey))
                    {
                        Debug.Log("ShowGuidPhrase: " + CurrentGuidObject.RiddleKey);
                        ShowGuidPhrase(CurrentGuidObject.RiddleKey);
                    }
                    else
                    {
                        Debug.Log("ShowGuidPhrase: " + QuestGuidCommonPhrases.GetCommonRiddle());
                        ShowGuidPhrase(QuestGuidCommonPhrases.GetCommonRiddle());
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(CurrentGuidObject.TipKey))
                    {
                        ShowGuidPhrase(CurrentGuidObject.TipKey);
                    }
                    else
                    {
                        ShowGuidPhrase(CurrentGuidObject.RiddleKey);
                    }
                }
            }
            else
            {
                Debug.Log("Failed");
            }
        }

        /// <summary>
        /// Plays a single key with no guide character; an empty key is ignored.
        /// </summary>
        public override void ShowGuidPhrase(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                StartCoroutine(ShowPhrase(key, null));
            }
        }

        /// <summary>
        /// Chooses by difficulty and the LigthShowRiddle/LigthShowTip flags. Hard always plays the
        /// riddle. With both flags set, the riddle plays and the tip is queued as a second phrase;
        /// with neither set, nothing plays. OnShowRiddle is still called for any non-null object.
        /// </summary>
        public void ShowGuidPhrase(AbstractQuestObject questObject)
        {
            if (questObject != null)
            {
                if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.hard)
                {
                    Debug.Log("ShowPhrase: " + questObject.RiddleKey);
                    StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp));
                }
                else if (questObject.LigthShowRiddle && questObject.LigthShowTip)
                {
                    StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp, false, questObject.TipKey));
                }
                else if (questObject.LigthShowRiddle && !questObject.LigthShowTip)
                {
                    StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp));
                }
                else if (!questObject.LigthShowRiddle && questObject.LigthShowTip)
                {
                    StartCoroutine(ShowPhrase(questObject.TipKey, questObject.DedusWp));
                }

                questObject.OnShowRiddle();
            }
            else
            {
                Debug.Log("questObject is null");
            }
        }

        /// <summary>
        /// The first phrase of a call is skipped if it equals the last key started. A queued second
        /// phrase waits 3 s and is dropped if a newer phrase has replaced _cachedNextKey in the
        /// meantime. Only keys that have localized audio are displayed.
        /// </summary>
        private IEnumerator ShowPhrase(string key, Transform dedusWp, bool isSecondPhrase = false, string nextKey = "")
        {
            if (isSecondPhrase)
            {
                Debug.Log("123");
                yield return new WaitForSeconds(3f);
                if (key != _cachedNextKey)
                {
                    yield break;
                }
            }
            else
            {
                Debug.Log("456");
                if (key == _cachedKey)
                {
                    yield break;
                }
            }
            Debug.Log("Show Phrase");
            if (!string.IsNullOrEmpty(key) && SoundItemManager.IsExistLocalizedAudio(key))
            {
                // Recorded before any wait, so a second call with the same key made during the
                // fade is skipped.
                _cachedKey = key;
                // A phrase already on screen has its guide sound stopped and is faded out before
                // the new one appears.
                if (_isShowed)
                {
                    SoundItemManager.StopSound(SoundItemManager.SoundKeyType.tag, "guide", 0f);
                    ClearGuidPhrase();
                    yield return new WaitForSeconds(HideGuidTime);
                }
                _isShowed = true;
                SetGuidText(SmartLocalization.LanguageManager.Instance.GetTextValue(key));
                // Short wait so the renderer bounds read below match the newly set text.
                yield return new WaitForSeconds(0.02f);
                // Background size in texels is the text bounds divided by texel size, plus 130
                // across and 55 down. Example: text 2 units wide with a texel width of 0.01 gives
                // 200 + 130 = 330.
                _guidTextMeshBG.dimensions = new Vector2
                                                 (_guidTextMesh.GetComponent<Renderer>().bounds.size.x / _guidTextMeshBG.CurrentSprite.texelSize.x + 130, 
                     _guidTextMesh.GetComponent<Renderer>().bounds.size.y / _guidTextMeshBG.CurrentSprite.texelSize.y + 55);
                _guidTextMesh.SetAlpha(1f, ShowGuidTime);
                _guidTextMeshBG.SetAlpha(TextBackgroundAlpha, ShowGuidTime);
                if (dedusWp != null)
                {
                    _dedus.position = new Vector3(dedusWp.position.x, dedusWp.position.y, _dedus.position.z);
                    // Keeps the character's scale magnitude but takes its horizontal sign from the
                    // waypoint; for example, a waypoint at x scale -1 turns 0.8 into -0.8.
                    _dedus.localScale = new Vector3(Mathf.Abs(_dedus.localScale.x) * Mathf.Sign(dedusWp.localScale.x), _dedus.localScale.y,
                        _dedus.localScale.z);
                    _dedusSprites.ForEach(a => { a.ShowFromAlpha(TextBackgroundAlpha);});
                    var showEffect = Instantiate(_dedusShowEffectPrefab);
                    showEffect.transform.position = _dedusShowEffectWp.position;
                }
                // Set on every phrase that plays, so starting a new phrase cancels a second phrase
                // still waiting from an earlier call unless the keys match.
                _cachedNextKey = nextKey;
                // When the guide sound finishes, CheckNextPhrase hides the phrase and may queue
                // nextKey.
                SoundItemManager.PlayLocalizedSound(key, "guide", () => CheckNextPhrase(nextKey));
            }
            else if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth && !string.IsNullOrEmpty(nextKey))
            {
                StartCoroutine(ShowPhrase(nextKey, null));
            }
        }

        private void CheckNextPhrase(string key)
        {
            // The showing flag is cleared first so the queued phrase does not stop and fade out a
            // phrase that has already ended.
            _isShowed = false;
            ClearGuidPhrase();

            if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth && !string.IsNullOrEmpty(key))
            {
                StartCoroutine(ShowPhrase(key, null, true));
            }
        }


        public override void ClearGuidPhrase()
        {
            // The first character sprite's alpha stands for all of them; the hide effect is
            // spawned only if it was visible.
            if (_dedusSprites[0].color.a != 0)
            {
                _dedusSprites.ForEach(a => { a.HideToAlpha(HideGuidTime); });
                var showEffect = Instantiate(_dedusShowEffectPrefab);
                showEffect.transform.position = _dedus.position;
            }
            _guidTextMesh.SetAlpha(0f, HideGuidTime);
            _guidTextMeshBG.SetAlpha(0f, HideGuidTime);
        }

        /// <summary>
        /// Plays the current target's tip on any difficulty and returns the target, or null when
        /// there is none.
        /// </summary>
        public AbstractQuestObject ShowTip()
        {
            if (CurrentGuidObject != null)
            {
                ShowGuidPhrase(CurrentGuidObject.TipKey);
                return CurrentGuidObject;
            }
            return null;
        }

        public void ShowFaultActionMessage(string key)
        {
            // Dropped, not queued, while another phrase is showing.
            if (!_isShowed)
            {
                StartCoroutine(ShowPhrase(key, null));
            }
        }
    }
}
