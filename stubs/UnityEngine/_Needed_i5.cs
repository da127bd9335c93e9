// Stand-in for the Unity engine: the host's drag, a touch that begins, moves over some frames and ends.
namespace UnityEngine
{
	public static partial class Engine
	{
		public static void Drag(Vector2 from, Vector2 to, float seconds)
		{
			Input.SetTouch(from, TouchPhase.Began);
			Step(1f / 30f);
			int frames = Mathf.Max(1, Mathf.CeilToInt(seconds * 30f));
			for (int i = 1; i <= frames; i++)
			{
				Input.SetTouch(Vector2.Lerp(from, to, (float)i / frames), TouchPhase.Moved);
				Step(1f / 30f);
			}
			Input.SetTouch(to, TouchPhase.Ended);
			Step(1f / 30f);
			Input.Clear();
		}
	}
}
