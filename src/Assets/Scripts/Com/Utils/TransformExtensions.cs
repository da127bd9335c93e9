/*
 * Tweens a transform along a curved Catmull-Rom path whose midpoint is pushed randomly up or down.
 */
using DG.Tweening;
using UnityEngine;

public static class TransformExtensions
{
  public static Tween MoveBySpline(this Transform tr, Vector3 endPathPoint, float time)
  {
    endPathPoint = new Vector3(endPathPoint.x, endPathPoint.y, tr.position.z);
    return tr.DOPath(tr.GetPathToPosition(endPathPoint), time, PathType.CatmullRom).
      SetOptions(false);
  }

  public static Vector3[] GetPathToPosition(this Transform tr, Vector3 position)
  {
    float sign = Random.Range(-1f, 1f) > 0f ? 1 : -1;

    var centerVector = (Vector2)((position - tr.position) / 2);

    // For example, from (0,0) to (4,2) the half vector is (2,1), so the midpoint is (2, 1.5–2) or
    // (2, 0–0.5).
    return new Vector3[]{new Vector3(tr.position.x + centerVector.x, tr.position.y+centerVector.y + Random.Range(.5f,1f) * centerVector.y * sign, position.z),position};
  }
}
