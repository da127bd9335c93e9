/*
 * Switches a garland lamp's lit sprite and glow sprite together. On sets alpha 1 and off sets
 * alpha 0. Init passes 0 as SetAlpha's second argument, while GlowState passes 0.1 for the lamp
 * and 0.4 for the glow.
 */
using Com.ExtensionMethods;
using UnityEngine;

public class MainMenuGarland : MonoBehaviour 
{
	[SerializeField] private tk2dSprite _onLamp;
	[SerializeField] private tk2dSprite _glowing;

	public bool State { get; private set; }

	public void Init(bool state)
	{
		State = state;

		_onLamp.SetAlpha(State ? 1f : 0f, 0);
		_glowing.SetAlpha(State ? 1f : 0f, 0);
	}

	public void GlowState(bool state)
	{
		State = state;

		_onLamp.SetAlpha(State ? 1f : 0f, 0.1f);
		_glowing.SetAlpha(State ? 1f : 0f, 0.4f);
	}
}
