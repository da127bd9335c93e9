using System;
using System.Text;
using UnityEngine;

public static class StringExtensions
{
  public static void LogEditor(this string value)
  {
#if UNITY_EDITOR

    Debug.Log("[" + value + "]");
#endif
  }

  public static void LogEditor(this string value, Color color)
  {
#if UNITY_EDITOR
    string debugColor = "#" + ColorUtility.ToHtmlStringRGB(color);
    Debug.Log("<color=" + debugColor + ">[" + value + "]</color>");
#endif
  }

  public static string EncryptToBase64(this string value)
  {
    var toEncodeAsBytes = System.Text.Encoding.Default.GetBytes(value);
    return Convert.ToBase64String(toEncodeAsBytes).Replace("==", String.Empty);
  }

  public static string DecryptFromBase64ToString(this string value)
  {
    var padding = (4 - value.Length % 4) % 4;
    return System.Text.Encoding.Default.GetString(System.Convert.FromBase64String(value + new string('=', padding)));
  }
}
