/*
 * Plays AudioClips from Resources under Sounds, or under Sounds plus the language code for
 * localized ones. The clips play on AudioSources kept on one hidden GameObject that survives scene
 * loads. Each playing clip is tracked as a SoundItem with its key, tag and callback. The runner's
 * Update calls UpdateItems every frame to lower the volume of fading items and drop finished ones.
 * StopSound starts a fade, or stops at once, for every item matching a key or tag. OnComplete runs
 * only for clips that end by themselves.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

public static class SoundItemManager
{
  public enum SoundKeyType
  {
    key,
    tag
  }

  private const string SoundsPath = "Sounds/{0}";
  private const string LocalizedSoundsPath = "Sounds/{0}/{1}";
  private const float DefaultFadeTime = 0.5f;

  private static readonly List<SoundItem> _items = new List<SoundItem>();
  private static SoundItemRunner _runner;

  public static void PlaySound(string key, string tag = "", Action onComplete = null)
  {
    Play(string.Format(SoundsPath, key), key, tag, onComplete, false);
  }

  public static void PlayLocalizedSound(string key, string tag = "", Action onComplete = null, bool ignoreIsPlaying = false)
  {
    // A localized clip that is playing and not fading blocks new localized requests, unless
    // ignoreIsPlaying is set.
    if (!ignoreIsPlaying && _items.Exists(a => a.IsLocalized && a.FadeSpeed == 0f))
      return;

    Play(GetLocalizedPath(key), key, tag, onComplete, true);
  }

  public static bool IsExistLocalizedAudio(string key)
  {
    return Resources.Load<AudioClip>(GetLocalizedPath(key)) != null;
  }

  public static void StopSound(SoundKeyType keyType, string keyOrTag, float fadeTime = DefaultFadeTime)
  {
    foreach (var item in _items.FindAll(a => (keyType == SoundKeyType.key ? a.Key : a.Tag) == keyOrTag))
    {
      if (fadeTime > 0f)
        item.FadeSpeed = item.Source.volume / fadeTime;
      else
        Stop(item);
    }
  }

  private static string GetLocalizedPath(string key)
  {
    return string.Format(LocalizedSoundsPath, LanguageManager.Instance.CurrentlyLoadedCulture.languageCode, key);
  }

  private static void Play(string path, string key, string tag, Action onComplete, bool isLocalized)
  {
    var clip = Resources.Load<AudioClip>(path);
    if (clip == null)
    {
      Debug.LogWarning("Sound not found: " + path);
      return;
    }

    var source = GetFreeSource();
    source.clip = clip;
    source.volume = 1f;
    source.Play();

    _items.Add(new SoundItem { Key = key, Tag = tag, Source = source, OnComplete = onComplete, IsLocalized = isLocalized });
  }

  private static AudioSource GetFreeSource()
  {
    if (_runner == null)
    {
      // A null runner also covers a destroyed runner object, whose sources are gone, so items
      // still pointing at them are dropped.
      _items.Clear();
      var go = new GameObject("~SoundItemManager");
      UnityEngine.Object.DontDestroyOnLoad(go);
      _runner = go.AddComponent<SoundItemRunner>();
    }

    foreach (var source in _runner.GetComponents<AudioSource>())
    {
      if (!_items.Exists(a => a.Source == source))
        return source;
    }
    return _runner.gameObject.AddComponent<AudioSource>();
  }

  private static void Stop(SoundItem item)
  {
    item.Source.Stop();
    _items.Remove(item);
  }

  private static void UpdateItems()
  {
    // A copy is walked because Stop, removal and OnComplete callbacks can change _items, and
    // Contains skips items removed earlier in the pass.
    foreach (var item in _items.ToArray())
    {
      if (!_items.Contains(item))
        continue;

      if (item.FadeSpeed > 0f)
      {
        item.Source.volume -= item.FadeSpeed * Time.deltaTime;
        if (item.Source.volume <= 0f || !item.Source.isPlaying)
          Stop(item);
      }
      else if (!item.Source.isPlaying)
      {
        _items.Remove(item);
        if (item.OnComplete != null)
          item.OnComplete();
      }
    }
  }

  private class SoundItem
  {
    public string Key;
    public string Tag;
    public AudioSource Source;
    public Action OnComplete;
    public bool IsLocalized;
    public float FadeSpeed;
  }

  private class SoundItemRunner : MonoBehaviour
  {
    private void Update()
    {
      UpdateItems();
    }
  }
}
