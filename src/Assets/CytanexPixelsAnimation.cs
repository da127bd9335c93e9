/*
 * Reveals a list of pixel sprites one at a time in random order, each shown from alpha 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CytanexPixelsAnimation : MonoBehaviour
{
    [SerializeField] private List<tk2dSprite> _pixelsObjects = new List<tk2dSprite>();

    public void StartAnim()
    {
        StartCoroutine(PixelTurnOn());
    }

    private IEnumerator PixelTurnOn()
    {
        if (_pixelsObjects.Count > 0)
        {
            _pixelsObjects.RemoveRandomItem().ShowFromAlpha(0.1f);
            yield return new WaitForSeconds(0.01f);

            // The coroutine restarts itself after each 0.01 second wait, and the chain stops once
            // the list count reaches zero.
            StartCoroutine(PixelTurnOn());
        }
    }
}
