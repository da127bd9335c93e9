/*
 * Router repair step tied to a single broken-state object. The object is shown when the step
 * enters or is restored as active, and it is hidden a frame into ExitState.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectRouter : UsePanelPartQuestObject
    {
        [SerializeField] private GameObject _brokenGO;

        protected override IEnumerator EnterState()
        {
            _brokenGO.SetActive(true);
            yield return new WaitForSeconds(0f);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _brokenGO.SetActive(false);
        }

        protected override void LoadActive()
        {
            _brokenGO.SetActive(true);
        }
    }
}
