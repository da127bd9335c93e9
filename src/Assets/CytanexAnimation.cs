/*
 * Keeps this object pinned to a serialized attach point by copying its world position every frame.
 */
using UnityEngine;

public class CytanexAnimation : MonoBehaviour
{
    [SerializeField] private Transform _attachPoint;

    private Transform _selfTransform;

    private void Start()
    {
        _selfTransform = transform;
    }

    private void Update()
    {
        _selfTransform.position = _attachPoint.position;
    }
}
