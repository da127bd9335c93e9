/*
 * Every ten seconds of frame time, puts a tip star on each scene part.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForAlmevexTipsController : BaseTipsController
    {
		private const float ShowTipTime = 10f;
		
		/// <summary>
		/// Starting at 5 brings the first stars five seconds in.
		/// </summary>
		private float _tipTimer = 5f;

		private void ShowStars()
		{
			var sceneItems = SceneManager<WorkForAlmevexGameController>.Instance.GetSceneParts();
			foreach (var item in sceneItems)
			{
				ShowStar(item.SceneGO.transform, 2, UnityEngine.Random.Range(0f, 6f));
			}
		}

		void Update()
		{
			_tipTimer += Time.deltaTime;
			if (_tipTimer >= ShowTipTime)
			{
				// Zeroing drops any time past ten seconds.
				ResetTimer();
				
				this.ShowStars();
			}
		}
		
		private void ResetTimer()
		{
			_tipTimer = 0f;
		}
    }
}
