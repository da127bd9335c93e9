/*
 * Shows bolt renderers on a panel as bolts are added: each OnBoltAdded event turns on one randomly
 * picked hidden renderer. On awake it also replays the number of bolts already picked up, so
 * restored progress is visible. The event subscription follows OnEnable and OnDisable.
 */
using System.Linq;
using UnityEngine;

namespace Com.Game.Level3
{
    public class BoltsInstrument : PanelPartInstrument
    {
        [SerializeField]
        private System.Collections.Generic.List<Renderer> _bolts = new System.Collections.Generic.List<Renderer>();

        protected override void OnEnable()
        {
            base.OnEnable();
            GameLevel3BoltQuestObject.OnBoltAdded += ShowBolt;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            GameLevel3BoltQuestObject.OnBoltAdded -= ShowBolt;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Invoke finds the method by its name string, so renaming RefreshBolts needs this
            // string changed too.
            Invoke("RefreshBolts", 0.1f);
        }

        private void RefreshBolts()
        {
            var placedCount = FindObjectOfType<GameLevel3AddObjectBolts>().BoltsPickedUpCount;
            for(int i = 0; i < placedCount; i++)
            {
                ShowBolt();
            }
        }

        private void ShowBolt()
        {
            // Once every renderer is enabled, further calls do nothing; with 5 renderers and a
            // count of 7, all 5 show and 2 calls are ignored.
            var hiddenBolts = _bolts.Where(a => !a.enabled).ToList();
            if(hiddenBolts.Count > 0)
            {
                hiddenBolts.GetRandomItem().enabled = true;
            }
        }
    }
}
