// Stand-in for the Unity engine: the host's drag, a touch that begins at one point, moves over a few frames and ends at another.
namespace UnityEngine
{
	public static partial class Engine
	{
		public static void Drag(Vector2 from, Vector2 to)
		{
			Input.SetTouch(from, TouchPhase.Began);
			Step(1f / 30f);
			for (int i = 1; i <= 5; i++)
			{
				Input.SetTouch(Vector2.Lerp(from, to, i / 5f), TouchPhase.Moved);
				Step(1f / 30f);
			}
			Input.SetTouch(to, TouchPhase.Ended);
			Step(1f / 30f);
			Input.Clear();
		}
	}
}
