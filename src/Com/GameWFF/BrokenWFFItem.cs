/*
 * Drives an item that may be broken and is repaired by dropping panel parts on it in steps. Init
 * takes the breaking record and, if the item is broken, enlarges the collider, shows a DrytsTyts
 * marker and lets subclasses load their broken look. Tapping a broken item opens a
 * BrokenItemInfoBuble and voices the parts still missing; tapping a working one plays its
 * animation. Callers test a dropped part with ComparePanelPart, then call Action to complete that
 * step, which pays currency and either reopens the bubble or finishes the repair with achievements
 * and sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

namespace Com.GameWFF
{
    public class BrokenWFFItem : BaseAnimatedObject
    {
        public const string BrokenItemDrytsTytsPath = "Game/WFF/DrytsTyts";
        public const string BrokenItemInfoBublePath = "Game/WFF/BrokenItemInfoBuble";

        [SerializeField]
        public WorkForAlmevexBreakingId BreakingId;
        [SerializeField]
        private List<BrokenItemState> _itemStates;

        /// <summary>
        /// Set by Init; clicks, IsBroken and the part checks all read it, so Init has to come
        /// before them.
        /// </summary>
        private WorkForAlmevexBreaking _breaking;
        private GameObject _drytsTytsGo;
        private BrokenItemInfoBuble bubble;
        private bool _isInfoBubleActive;

        public static event Action OnCompleteStep;

        private void OnDisable()
        {
        }

        public bool IsBroken
        {
            get { return _breaking.IsBroken; }
        }

        public void Init(WorkForAlmevexBreaking breaking)
        {
            _breaking = breaking;
            if (_breaking.IsBroken)
            {
                var collider = GetComponent<BoxCollider>();
                if (collider != null)
                {
                    // Grows the tap area by 2 units on x and y and sets its depth to 1 while
                    // broken.
                    collider.size = new Vector3(collider.size.x + 2, collider.size.y + 2, 1);
                }
                SetDrytsTytsPrefab(true);
                _itemStates[_breaking.CurrentInnerBreakingId].Init();
                LoadBrokenState();
            }
            else
            {
                LoadNotBrokenState();
            }
        }

        private void SetDrytsTytsPrefab(bool state)
        {
            // Created once and kept as a child, so later calls only toggle it; its click is routed
            // back to OnClick.
            if (_drytsTytsGo == null)
            {
                _drytsTytsGo = Instantiate(Resources.Load(BrokenItemDrytsTytsPath)) as GameObject;
                _drytsTytsGo.transform.parent = transform;
                _drytsTytsGo.transform.localPosition = new Vector3(0, 0, -10);
                _drytsTytsGo.GetComponent<DrytsTytsSceneObject>().Init(OnClick);
            }
            _drytsTytsGo.SetActive(state);
        }

        protected override void OnClick()
        {
            if (_breaking.IsBroken)
            {
                // Stops a second bubble while one is open; the flag is cleared again in
                // SwitchOnDrytsTyts.
                if (!_isInfoBubleActive)
                {
                    CreateInfoBuble();
                    SaySomething();
                    SetDrytsTytsPrefab(false);
                }
            }
            else
            {
                StartAnimation();
            }
        }

        private void SaySomething()
        {
            // Collects sound ids of unfinished steps only, read from each part's prefab, to be
            // played after the intro line.
            var steps = new List<string>();
            foreach (var inner in _breaking.CurrentInnerBreaking.BreakingInnerSteps)
            {
                if (!inner.IsComplete)
                {
                    steps.Add(Resources.Load<GameObject>(inner.PanelPartResourcesPath).GetComponent<WorkForAlmevexInventoryObject>().SoundID);
                }
            }
            SoundItemManager.PlayLocalizedSound("Sounds.Game.TapBrokenItem.NeedFind", string.Empty, () =>
            {
                PlayStepSound(steps); 
            }, false);

            steps.ForEach(step => { Debug.Log(step); });
        }

        private void PlayStepSound(List<string> steps)
        {
            // Plays the keys one at a time: each finished sound triggers the next call, and the
            // list is consumed in place until it is empty.
            if (steps.IsNullOrEmpty())
                return;

            var key = steps.First();
            steps.RemoveAt(0);
            SoundItemManager.PlayLocalizedSound(key, string.Empty, () => 
            { 
                PlayStepSound(steps);
            }, false);
        }

        private void CreateInfoBuble()
        {
            var bubleGo = Instantiate(Resources.Load(BrokenItemInfoBublePath)) as GameObject;
            bubleGo.transform.parent = transform;
            bubleGo.transform.localPosition = new Vector3(0, 0, -10);
            bubble = bubleGo.GetComponent<BrokenItemInfoBuble>();
            bubble.Init(_breaking);
            bubble.OnCloseBuble += new Action(SwitchOnDrytsTyts);
            _isInfoBubleActive = true;
        }

        private void SwitchOnDrytsTyts()
        {
            // Removing a fresh delegate for the same method works because delegates compare equal
            // by target and method.
            bubble.OnCloseBuble -= new Action(SwitchOnDrytsTyts);
            _isInfoBubleActive = false;
            // The marker comes back only while the item is still broken.
            if (_breaking.IsBroken)
            {
                SetDrytsTytsPrefab(true);
            }
        }

        protected virtual void StartAnimation()
        {
            StartAnimator();
        }

        public bool ComparePanelPart(int usageId)
        {
            // True only when the item is broken and some unfinished step has this usage id; Action
            // relies on this check.
            return _breaking.IsBroken && _breaking.CurrentInnerBreaking.BreakingInnerSteps.FirstOrDefault(a => a.UsageId == usageId && !a.IsComplete) != null;
        }

        public void Action(int usageId)
        {
            SoundItemManager.PlaySound("DefaultTap", string.Empty, null);
            // Marks just the first unfinished step with this id, so duplicate ids need one call
            // each; FirstOrDefault gives null if ComparePanelPart was not true first.
            _breaking.CurrentInnerBreaking.BreakingInnerSteps.FirstOrDefault(a => a.UsageId == usageId && !a.IsComplete).IsComplete = true;

            // One unit of premium currency per step, plus three more when the last step completes.
            SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(1, transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);
            // When every step is done the item is repaired; otherwise the bubble reopens to show
            // what is still missing.
            if (_breaking.CurrentInnerBreaking.BreakingInnerSteps.Where(a => !a.IsComplete).Count() == 0)
            {
                SceneManager<DedusCongratulations>.Instance.ShowDedus();
                SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(3, transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);
                SetDrytsTytsPrefab(false);
                CompleteRepair();
            }
            else
            {
                CreateInfoBuble();
                SetDrytsTytsPrefab(false);
            }

            // Raised after every step, including the final one.
            if (OnCompleteStep != null)
                OnCompleteStep();
        }

        private void CompleteRepair()
        {
            StartAnimation();

            _breaking.Repair();
            _itemStates[_breaking.CurrentInnerBreakingId].Repair();
            AchievementDictionary.AchiveAction(AchievementId.AlmevexRank1);
            AchievementDictionary.AchiveAction(AchievementId.AlmevexRank2);
            AchievementDictionary.AchiveAction(AchievementId.AlmevexRank3);
            AchievementDictionary.AchiveAction(AchievementId.AlmevexRank4);

            // The hamster and the fish get their own lines; every other item plays the fix line
            // and then its item line.
            if (BreakingId == WorkForAlmevexBreakingId.WFF1Humster)
            {
                SoundItemManager.PlayLocalizedSound("Sounds.Game.FixItem.Fix", string.Empty, ()=>
                {
                    SoundItemManager.PlayLocalizedSound("Sounds.Game.Item.HumsterWheel", string.Empty, null, false);
                }, false);

            }
            else if (BreakingId == WorkForAlmevexBreakingId.WFF2AquariumFish)
                SoundItemManager.PlayLocalizedSound("Sounds.Game.FixItem.EatFish", string.Empty, null, false);
            else
            {
                SoundItemManager.PlayLocalizedSound("Sounds.Game.FixItem.Fix", string.Empty, () =>
                {
                    // Every WFF1, WFF2 or WFF3 in the enum name is removed, so a name like WFF3Xyz
                    // gives Sounds.Game.Item.Xyz.
                    SoundItemManager.PlayLocalizedSound(string.Format("Sounds.Game.Item.{0}", BreakingId.ToString().Replace("WFF1", string.Empty).Replace("WFF2", string.Empty).Replace("WFF3", string.Empty)), string.Empty, null, false);
                }, false);
            }
            OnCompleteRepair();
        }

        /// <summary>
        /// Hooks for subclasses: Init calls one of the first two, and CompleteRepair calls the last
        /// after starting the sounds.
        /// </summary>
        protected virtual void LoadBrokenState()
        {

        }

        protected virtual void LoadNotBrokenState()
        {

        }

        protected virtual void OnCompleteRepair()
        {

        }
    }
}
