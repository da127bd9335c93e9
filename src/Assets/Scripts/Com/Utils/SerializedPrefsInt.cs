/*
 * One PlayerPrefs int key: reads give the default until something is stored, and each read and
 * write goes straight to PlayerPrefs.
 */
using UnityEngine;

public class SerializedPrefsInt
{
  private readonly string _key;
  private readonly int _defaultValue;

  public SerializedPrefsInt(string key, int defaultValue)
  {
    _key = key;
    _defaultValue = defaultValue;
  }

  public int Value
  {
    get { return PlayerPrefs.GetInt(_key, _defaultValue); }
    set { PlayerPrefs.SetInt(_key, value); }
  }
}
