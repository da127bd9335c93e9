/*
 * Fades and recolors tk2d sprites and text meshes through DOTween. When time is above 0, each
 * Tween-returning method tweens linearly from the current color or alpha to the target and returns
 * the tween. Otherwise it sets the value at once, runs the callback synchronously and returns
 * null, so callers must check for null before using the result. LerpColor, ShowFromAlpha and
 * HideToAlpha are shorthands over ChangeColor and SetAlpha.
 */
using System;
using DG.Tweening;
using UnityEngine;

public static class TK2DExtensions
{
  /// <summary>
  /// The tween is discarded, so it cannot be killed or chained through this call.
  /// </summary>
  public static void LerpColor(this tk2dBaseSprite sprite, float animationTime, Color color)
  {
    sprite.ChangeColor(animationTime, sprite.color, color);
  }

  public static void LerpColor(this tk2dTextMesh textMesh, float animationTime, Color color)
  {
    textMesh.ChangeColor(animationTime, textMesh.color, color);
  }

  /// <summary>
  /// Fades from the current alpha, not from 0, up to 1 over 0.2 s by default.
  /// </summary>
  public static void ShowFromAlpha(this tk2dBaseSprite sprite, float animationTime = 0.2f, Action completeCallback = null)
  {
    sprite.SetAlpha(1f, animationTime, completeCallback);
  }

  public static void HideToAlpha(this tk2dBaseSprite sprite, float animationTime = 0.2f, Action completeCallback = null)
  {
    sprite.SetAlpha(0f, animationTime, completeCallback);
  }

  public static Tween ChangeColor(this tk2dBaseSprite sprite, float time, Color startColorValue, Color endColorValue, Action completeCallback = null)
  {
    if (time > 0f)
    {
      // The getter and setter read and write the sprite's color directly, so the tween starts from
      // whatever color the sprite has when DOTween starts it.
      return DOTween.To(() => 
      {
        return sprite.color;
      }, ((newColor) => 
      {
        sprite.color = newColor;
      }), endColorValue, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }

    // A time of 0 or less applies the end color at once and still calls completeCallback.
    sprite.color = endColorValue;
    if (completeCallback != null)
      completeCallback();
    return null;
  }

  public static Tween ChangeColor(this tk2dTextMesh textMesh, float time, Color startColorValue, Color endColorValue, Action completeCallback = null)
  {
    if (time > 0f)
    {
      return DOTween.To(() => 
      { 
        return textMesh.color;
      }, ((newColor) => 
      {
        textMesh.color = newColor;
      }), endColorValue, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }

    textMesh.color = endColorValue;
    if (completeCallback != null)
      completeCallback();
    return null;
  }

  public static Tween SetAlpha(this tk2dBaseSprite sprite, float alpha, float time = 0f, Action completeCallback = null)
  {
    if (time > 0f)
    {
      return DOTween.To(() => 
      {
        return sprite.color.a;
      }, ((newAlpha) => 
      {
        // Rebuilds the color from the current r, g and b on each step, so only alpha is animated
        // and color changes made elsewhere during the fade are kept.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, newAlpha);
      }), alpha, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }

    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
    if (completeCallback != null)
      completeCallback();
    return null;
  }

  public static Tween SetAlpha(this tk2dTextMesh textMesh, float alpha, float time = 0f, Action completeCallback = null)
  {
    if (time > 0f)
    {
      return DOTween.To(() => 
      {
        return textMesh.color.a;
      }, ((newAlpha) => 
      {
        textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, newAlpha);
      }), alpha, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }

    // A time of 0 or less sets the alpha at once: alpha 0.5 on white text gives (1, 1, 1, 0.5).
    textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
    if (completeCallback != null)
      completeCallback();
    return null;
  }

  public static Tween SetColor(this tk2dBaseSprite sprite, Color color, float time = 0f, Action completeCallback = null)
  {
    if (time > 0f)
    {
      return DOTween.To(() => 
      {
        return sprite.color;
      }, ((newColor) => 
      {
        sprite.color = newColor;
      }), color, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }

    // Same path as ChangeColor: with a time of 0 or less it assigns the color and calls
    // completeCallback at once.
    sprite.color = color;
    if (completeCallback != null)
      completeCallback();
    return null;
  }

  public static Tween SetColor(this tk2dTextMesh textMesh, Color color, float time = 0f, Action completeCallback = null)
  {
    if (time > 0f)
    {
      return DOTween.To(() => 
      {
        return textMesh.color;
      }, ((newColor) => 
      {
        textMesh.color = newColor;
      }), color, time).SetEase(Ease.Linear).OnComplete(() => 
      {
        if (completeCallback != null)
          completeCallback();
      });
    }
    textMesh.color = color;
    if (completeCallback != null)
      completeCallback();
    return null;
  }
}
