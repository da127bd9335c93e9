/*
 * Shows the logo scene and, after _logoTransitionDelay seconds, asks LevelChanger to load the main
 * menu.
 */
using System.Collections.Generic;
using Com.ExtensionMethods;
using UnityEngine;

namespace Com.Logo
{
	public class LogoInit : MonoBehaviour 
	{
		private const string StartAnim = "StartAnim";

		[SerializeField] private List<tk2dSprite> _ralvomexLogo;
		[SerializeField] private Animator _animator;
		[SerializeField] private CytanexPixelsAnimation _pixelsAnimator;

		[SerializeField] private float _logoAnimDelay = 0.5f;
		[SerializeField] private float _toyAnimDelay = 1f;
		[SerializeField] private float _logoTransitionDelay = 2f;
		[SerializeField] private float _pixelAnimDelay = 2.75f;

		private void Start()
		{
			// Invoke finds the method by its name string, so renaming LoadHomeScene would stop the
			// scene change without a compile error. With the default delay of 2, the menu load
			// starts 2 seconds after Start.
			Invoke("LoadHomeScene", _logoTransitionDelay);
		}

		private void HideRalvomex()
		{
			_ralvomexLogo.ForEach(a => a.HideToAlpha(0.5f));
		}

		private void StartToyAnimation()
		{
			_animator.SetTrigger(StartAnim);
		}

		private void StartPixelAnimation()
		{
			_pixelsAnimator.StartAnim();
		}

		private void LoadHomeScene()
		{
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.MenuMain);
		}
	}
}
