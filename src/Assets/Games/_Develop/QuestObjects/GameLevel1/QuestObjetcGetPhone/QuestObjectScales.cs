/*
 * Using the part on the scales hides the state-1 object, shows the state-2 object and sets the
 * phone tube's local pose. ExitState does this a frame after it starts; LoadComplete does it
 * immediately with the same values.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectScales : UsePanelPartQuestObject
    {
        [SerializeField] private GameObject _scalesState1GO;
        [SerializeField] private GameObject _scalesState2GO;
        [SerializeField] private Transform _phoneTube;
        
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            
            _scalesState1GO.SetActive(false);
            _scalesState2GO.SetActive(true);
            
            // Position (1.35, 1.09, 0) and Z rotation -43.23 also appear in LoadComplete; change
            // both places together, or restored games will show a different pose.
            _phoneTube.localPosition = new Vector3(1.35f, 1.09f, 0);
            _phoneTube.localRotation = Quaternion.Euler(new Vector3(0, 0, -43.23f));
        }

        protected override void LoadComplete()
        {
            _scalesState1GO.SetActive(false);
            _scalesState2GO.SetActive(true);
            
            _phoneTube.localPosition = new Vector3(1.35f, 1.09f, 0);
            _phoneTube.localRotation = Quaternion.Euler(new Vector3(0, 0, -43.23f));
        }
    }
}
