using UnityEngine;

/// <summary>
/// Stores a bool in PlayerPrefs as an int, 1 or 0. Any nonzero value reads as true. The default
/// applies only while the key is absent.
/// </summary>
public class SerializedPrefsBool
{
  private readonly string _key;
  private readonly bool _defaultValue;

  public SerializedPrefsBool(string key, bool defaultValue)
  {
    _key = key;
    _defaultValue = defaultValue;
  }

  public bool Value
  {
    get { return PlayerPrefs.GetInt(_key, _defaultValue ? 1 : 0) != 0; }
    set { PlayerPrefs.SetInt(_key, value ? 1 : 0); }
  }
}
