/*
 * Button for the WFF level in the choose-level menu, unlocked once the level data reports it
 * complete. RefreshState either shows the unlocked look, plays a random start sound and repeats a
 * hand hint, or shows the locker and disables the button. A tap on the unlocked button plays the
 * start WFF comics if they haven't been shown, otherwise loads the level directly. Taps while
 * inactive play a voice line and show the hand, and LevelPresentation animates the locker breaking
 * apart.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Com.Game.Serialization;

using Com.Comics;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewWFFButton : LevelPreviewBaseButton
	{
		[SerializeField] tk2dSprite _shadow;
		[SerializeField] tk2dSprite _titleBg;
		[SerializeField] GameObject _locker;

		[SerializeField] List<GameObject> _lockerParts = new List<GameObject>();
		[SerializeField] List<tk2dSprite> _lockerSprites = new List<tk2dSprite>();

		[SerializeField] tk2dSprite _hand;
		[SerializeField] Transform _handWp;

		Animation _playBtnAnimation;

		/// <summary>
		/// Static, so the count is shared by all instances; each Awake resets it to zero.
		/// </summary>
		static int _countTap = 0;

		protected override void Awake()
		{
			base.Awake();

			_countTap = 0;
			_playBtnAnimation = this.GetComponent<Animation>();
		}

		protected override void StartLevel()
		{
			if(_levelPreview.LevelData.IsComplete)
			{
			
				if(!ComicsDictionary.GetComicsDataByType(ComicsType.StartWffComics).IsShowed)	
				{
					ComicsSceneManager.Comics = ComicsType.StartWffComics;
					ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
					LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true, false);
				}
				else		
				{
					base.StartLoadLevel();
				}

			}
		}

		protected override void ButtonUnactive()
		{
			SoundItemManager.StopSound(SoundItemManager.SoundKeyType.tag, "dedus", 0f);
			// Post-increment: the first inactive tap after Awake plays CompleteQuest2 and every
			// later one CompleteQuest1. Stopping the "dedus" tag first keeps voice lines from
			// overlapping.
			SoundItemManager.PlaySound(_countTap++ == 0 ? "MenuChoose.CompleteQuest2" : "MenuChoose.CompleteQuest1", "dedus");
			_levelPreview.ShowHand(2f);
		}
		
		protected override void RefreshState(GameLevelState levelState)
		{
			// Unlocked look only for a complete level whose reward presentation isn't pending;
			// otherwise the locker stays on.
			if(_levelPreview.LevelData.IsComplete && !_levelPreview.LevelData.IsRewardPresentation)
			{
				_shadow.SetAlpha(0f, 0f);
				_titleBg.SetAlpha(1f, 0f);
				_locker.SetActive(false);
				SetState(true);

				SoundItemManager.StopSound(SoundItemManager.SoundKeyType.tag, "dedus", 0f);

				string[] sounds = new string[]
				{
					"GameLevelWFFCommon.LevelStart1",
					"GameLevelWFFCommon.LevelStart2"
				};

				SoundItemManager.PlayLocalizedSound(sounds.ToList().GetRandomItem(), "dedus");

				// HandAnim first runs after 1 s and then every 5 s.
				InvokeRepeating("HandAnim", 1f, 5f);
			}
			else
			{
				_shadow.SetAlpha(0.72f, 0f);
				_titleBg.SetAlpha(0f, 0f);
				_locker.SetActive(true);
				SetState(false);
			}
		}

		void HandAnim()
		{
			_hand.SetAlpha(0.2f, 1f);
			// Moves the hand to _handWp and back in ping-pong for 2 loops, then fades it out.
			LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong(2).setOnComplete(() =>
			                                                                                                    {
				_hand.SetAlpha(0.2f, 0f);
			});
		}

		protected override IEnumerator LevelPresentation()
		{
			yield return new WaitForSeconds(3.5f);

			SoundItemManager.PlayLocalizedSound("Com.MenuChoose.WFFUnlocked", "dedus");

			_lockerParts.ForEach(a => 
			                     {
				LeanTween.rotateLocal(a, new Vector3(a.transform.eulerAngles.x, a.transform.eulerAngles.y, 15f), 0.3f);
			});
			yield return new WaitForSeconds(0.5f);
			_lockerSprites.ForEach(a => 
			                     {
				a.SetAlpha(0.2f, 0f);
			});
			yield return new WaitForSeconds(0.2f);
			_shadow.SetAlpha(0.2f, 0f);
			_titleBg.SetAlpha(0.2f, 1f);
			yield return new WaitForSeconds(0.2f);

			transform.localScale = Vector3.zero;
			SetState(true);
			LeanTween.scale(gameObject, Vector3.one, 0.2f);

			yield return new WaitForSeconds(0.2f);

			_hand.SetAlpha(0.2f, 1f);
			// With no loop count the ping-pong keeps repeating.
			LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong();
		}
	}
}
