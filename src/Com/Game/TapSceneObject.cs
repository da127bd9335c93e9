using DG.Tweening;

namespace Com.Game
{
	/// <summary>
	/// Scene target whose OnClick raises OnAction for hooked quest objects.
	/// </summary>
	public class TapSceneObject : AbstractSceneObject
	{
		public virtual void OnClick()
		{
			OnActionEvent();
		}
	}
}
