/*
 * Turns a bolt's particle effect on and off as the linked quest object reports its metal-detector
 * drag state, and turns it off when the bolt's panel action runs. The handler is attached in
 * OnEnable and detached in OnDisable, so _boltQuestObject must be set in the inspector before the
 * object is enabled.
 */
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3BoltSceneObject : UsePanelPartSceneObject
    {
        #region Serialize fields
               
        [SerializeField]
        private ParticleSystem _particles;
        [SerializeField]
        private GameLevel3BoltQuestObject _boltQuestObject;

        #endregion
      
        #region Monobehaviour callbacks

        private void OnEnable()
        {
            _boltQuestObject.OnDragMetalDetector += DragMetalDetector;
        }
        
        private void OnDisable()
        {
            _boltQuestObject.OnDragMetalDetector -= DragMetalDetector;
        }
        
        #endregion
                
        #region Private area

        private void DragMetalDetector(bool state)
        {
            _particles.enableEmission = state;
        }

        #endregion
        
        #region Public area
        
        public override void Action()
        {
            base.Action();
            _particles.enableEmission = false;
        }
        
        #endregion
    }
}
