/*
 * Gives one shared T per type. Instance creates a GameObject named "~" plus the type name on first
 * use, and Awake keeps the first instance across scene loads and destroys later duplicates.
 */
using UnityEngine;

/// <summary>
/// Создает одиночный компонент.
/// </summary>
public class SingletonMonoBehaviour<T> : BaseMonoBehaviour where T : BaseMonoBehaviour
{
  private static T _instance;
  private static bool _isDestroyed = false;

  public static T Instance
  {
    get
    {
      if (_instance == null && !(_isDestroyed))
      {
        var newGameObject = new GameObject("~" + typeof(T).Name);
        _instance = newGameObject.AddComponent<T>();
      }

      return _instance;
    }
  }

  protected override void Awake()
  {
    if(_instance != null && _instance != this) 
    {
      Destroy(gameObject);
      return;
    }

    _instance = this as T;

    DontDestroyOnLoad(gameObject);

    OnAwake();
  }

  protected override void OnDestroy()
  {
    // This is static per T, so once any T is destroyed, duplicates included, Instance no longer
    // creates a new object.
    _isDestroyed = true;

    OnReleaseResource();
  }

  #region event
  protected virtual void OnAwake() 
  { 
  }
  protected virtual void OnReleaseResource()
  {
  }

  #endregion
}
