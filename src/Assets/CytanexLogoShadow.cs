/*
 * Shows the serialized shadow sprite through ShowFromAlpha, starting at alpha 0.5.
 */
using UnityEngine;

public class CytanexLogoShadow : MonoBehaviour
{
    [SerializeField] private tk2dSprite _shadow;

    private void ShowShadow()
    {
        _shadow.ShowFromAlpha(0.5f);
    }
}
