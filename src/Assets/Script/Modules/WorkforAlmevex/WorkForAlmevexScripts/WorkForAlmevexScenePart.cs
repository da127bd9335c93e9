/*
 * Scene object that the player picks up in two steps. The first click flies it to the pick-up
 * waypoint and scales it up. The second click, or a 2s timer, sends it to the helper waypoint
 * while it fades. After that fade it is added to the inventory and deactivated. OnStartPickUp and
 * OnEndPickUp bracket this sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Com.GameWFF
{
	public class WorkForAlmevexScenePart : BaseWFFSceneObject
	{
		/// <summary>
		/// state1 waits for the first click. state2 means the object is at the centre. state3 means
		/// hiding has started and further clicks are ignored.
		/// </summary>
		private enum PickUpState
		{
			state1,
			state2,
			state3,
		}

		private List<tk2dSprite> _sprites = new List<tk2dSprite>();

		[HideInInspector]
		public WorkForAlmevexBreakingInnerStep BreakingInnerStep;
		private PickUpState _currentState;

		[SerializeField]
		private string _soundID;

		[SerializeField]
		private Vector3 _onPickUpSize = Vector3.one;

		[SerializeField]
		private float _toScreenCenterMoveTime = 0.5f;

		public static event Action OnStartPickUp;
		public static event Action OnEndPickUp;

		public void Init(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			var boxCollider = GetComponent<BoxCollider> ();

			// Enlarges the collider by 0.6 on x and y.
			if (boxCollider != null)
				boxCollider.size += new Vector3 (0.6f, 0.6f, 0f);
			
			BreakingInnerStep = breakingInnerStep;
			_sprites = GetComponentsInChildren<tk2dSprite>().ToList();

		}
		protected override void OnClick ()
		{
			switch (_currentState) {

			case PickUpState.state1:
				SoundItemManager.PlayLocalizedSound (QuestGuidCommonPhrases.GetPraisePickUp (), "guide");
				// The scene reference on the step is cleared as soon as the pick-up begins.
				BreakingInnerStep.SceneGO = null;
				if (OnStartPickUp != null)
					OnStartPickUp ();
				GoToCenterScreen ();
				_currentState = PickUpState.state2;
				break;
			case PickUpState.state2:
				Hide ();
				_currentState = PickUpState.state3;
				break;
			default:
				return;
			}
		}

		void GoToCenterScreen()
		{
			transform.parent = BaseInventoryManager<WorkForAlmevexInventoryController>.Instance.PickUpedObjectsWp;
			// Every child transform, including this object's own, is moved to layer 8.
			gameObject.GetComponentsInChildren<Transform> ().ToList ().ForEach (a => a.gameObject.layer = 8);
			LeanTween.move (gameObject,Vector3.zero, _toScreenCenterMoveTime);
			LeanTween.scale (gameObject, _onPickUpSize, _toScreenCenterMoveTime);

			// Hide runs on its own after 2s, so the pick-up finishes without a second click. Hide
			// checks state3, so the timer does nothing when a click has already hidden the object.
			Invoke ("Hide", 2f);
		}

		void Hide()
		{
			if (_currentState != PickUpState.state3) {
				_currentState = PickUpState.state3;
				LeanTween.move (gameObject, BaseInventoryManager<WorkForAlmevexInventoryController>.Instance.PomogatorWp.position, 0.3f);
				LeanTween.scale (gameObject, new Vector3 (0.2f, 0.2f, 1f), 0.3f);
				_sprites.ForEach (a => a.HideToAlpha (0.3f));
				// The 0.3s delay matches the move, scale and fade tweens.
				Invoke ("SetComplete", 0.3f);
			}
		}

		void SetComplete()
		{
			
			// The step is added to the inventory before OnEndPickUp fires and before the object is
			// deactivated.
			BaseInventoryManager<WorkForAlmevexInventoryController>.Instance.AddToInventory (BreakingInnerStep);

			if (OnEndPickUp != null)
				OnEndPickUp ();
			gameObject.SetActive (false);
		}
	}
}
