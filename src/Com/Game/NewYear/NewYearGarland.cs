/*
 * A tappable garland that cycles its lamps through six lighting modes. Each tap stops the running
 * pattern, advances _state (wrapping from 5 to 0) and starts the pattern for the new state. The
 * modes are: all off, all on, odd/even alternation every 1 s, the same alternation every 0.4 s,
 * one lit lamp running along the chain, and one dark lamp running along a lit chain. States 1 and
 * 3 show a guide phrase the first time they are reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearGarland : TapQuestObject
    {
		#region Serialize Fields

		[SerializeField]
		private List<NewYearGarlandLamp> _lamps = new List<NewYearGarlandLamp>();

	    #endregion

		#region Public Methods

		public void Show(float time)
		{
			_lamps.ForEach(a => a.Show(time));
		}

		#endregion

		#region Private Fields

		private int _state = 0;
		private bool _isShowGuide1;
		private bool _isShowGuide2;

		#endregion


		#region Overrides of TapQuestObject

		protected override void OnAction()
		{
			// Modes 2 to 5 loop forever, so without stopping them, patterns from several taps
			// would run together over the same lamps.
			StopAllCoroutines();

			_state++;
			if (_state > 5)
			{
				_state = 0;
			}

			StartCoroutine(SwtichState());
		}

		#endregion

		#region Private Methods

		private IEnumerator SwtichState()
		{
			int i;
			bool isLightUp;

			switch (_state)
			{
				case 0:
					_lamps.ForEach(a => a.GlowState(false));
					break;
				case 1:
					if (!_isShowGuide1)
					{
						_isShowGuide1 = true;
						BaseQuestManager.ShowGiudPhrase("GameLevelNewYear.Guide.15.SwithGarlandMod");
					}

					_lamps.ForEach(a => a.GlowState(true));
					break;
				case 2:
					_lamps.ForEach(a => a.GlowState(false));
					isLightUp = false;

					while (true)
					{
						for (var id = 0; id < _lamps.Count; id++)
						{
							// isLightUp starts false, so odd-indexed lamps light first, then even
							// ones. With 4 lamps: 1 and 3, then 0 and 2.
							_lamps[id].GlowState(isLightUp ? id % 2 == 0 : id % 2 != 0);
						}

						isLightUp = !isLightUp;

						yield return new WaitForSeconds(1);
					}
				case 3:
					if (!_isShowGuide2)
					{
						_isShowGuide2 = true;
						BaseQuestManager.ShowGiudPhrase("GameLevelNewYear.Guide.16.ReturnToAdventures");
					}

					_lamps.ForEach(a => a.GlowState(false));
					isLightUp = false;

					while (true)
					{
						for (var id = 0; id < _lamps.Count; id++)
						{
							_lamps[id].GlowState(isLightUp ? id % 2 == 0 : id % 2 != 0);
						}

						isLightUp = !isLightUp;

						yield return new WaitForSeconds(0.4f);
					}
				case 4:
					_lamps.ForEach(a => a.GlowState(false));

					i = 0;
					while (true)
					{
						// Walks the index through the lamps and wraps it back to 0 after the last
						// one. This needs at least one lamp in _lamps.
						_lamps[i].GlowState(true);
						yield return new WaitForSeconds(0.4f);
						_lamps[i].GlowState(false);
						i++;
						if (i >= _lamps.Count)
						{
							i = 0;
						}
					}
				case 5:
					_lamps.ForEach(a => a.GlowState(true));
					i = 0;
					while (true)
					{
						_lamps[i].GlowState(false);
						yield return new WaitForSeconds(0.4f);
						_lamps[i].GlowState(true);
						i++;
						if (i >= _lamps.Count)
						{
							i = 0;
						}
					}
			}

			yield break;
		}

		#endregion
	}
}
