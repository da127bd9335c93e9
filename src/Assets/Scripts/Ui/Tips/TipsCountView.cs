/*
 * Shows the tips count in a text mesh, set at Start and updated on each TipsManager count-change
 * event while the view is enabled.
 */
using UnityEngine;

namespace Com.Popups.Tips
{
	public class TipsCountView : MonoBehaviour
	{
	
	
		[SerializeField]
		private tk2dTextMesh _countTipsTextMesh;

		private void OnEnable ()
		{
			TipsManager.OnTipsCountChange += SetTipsCount;
		}

		private void OnDisable ()
		{
			TipsManager.OnTipsCountChange -= SetTipsCount;
		}

		private void Start ()
		{
			SetTipsCount (TipsManager.TipsCount);
		}

		private void SetTipsCount (int count)
		{
			_countTipsTextMesh.text = count.ToString ();
		}
	}

}
