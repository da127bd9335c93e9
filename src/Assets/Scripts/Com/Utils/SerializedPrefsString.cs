/*
 * The string counterpart of SerializedPrefsInt: one PlayerPrefs key, read with a fallback default
 * and written on each assignment.
 */
using UnityEngine;

public class SerializedPrefsString
{
  private readonly string _key;
  private readonly string _defaultValue;

  public SerializedPrefsString(string key, string defaultValue)
  {
    _key = key;
    _defaultValue = defaultValue;
  }

  public string Value
  {
    get { return PlayerPrefs.GetString(_key, _defaultValue); }
    set { PlayerPrefs.SetString(_key, value); }
  }
}
