/*
 * On a repeating timer, shows one random fun object: the first call comes after _startDelay
 * seconds and later ones every _repeatRate seconds. Nothing is shown until the linked quest
 * object, if one is set, is complete. Objects not yet shown are preferred.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
	public class FunObjectController : MonoBehaviour
	{
		#region public fields
		
		[SerializeField]
		private AbstractQuestObject _questObject;

		[SerializeField]
		private float _startDelay = 1;
		[SerializeField]
		private float _repeatRate = 90;

		[SerializeField]
		private List<AbstractFunObject> _funObjects = new List<AbstractFunObject>(); 
	
		#endregion

		#region monobehavior

		void Start () 
		{
			InvokeRepeating("ShowObject", _startDelay, _repeatRate);
		}

		#endregion
		#region private methods
	
		private void ShowObject()
		{
			if(_questObject != null && _questObject.State != QuestObjectState.Complete)
				return;

			var funObject = _funObjects.Where(a => !a.IsShown).ToList().GetRandomItem();
			// Falls back to the whole list when the pick from the unshown objects gives null. Show
			// on an already shown object runs its timed-out hide.
			if(funObject == null)
				funObject = _funObjects.GetRandomItem();

			funObject.Show();
		}

		#endregion

	}
}
