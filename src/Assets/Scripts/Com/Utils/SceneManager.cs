/*
 * Same singleton pattern as SceneController but on a plain MonoBehaviour. Awake, Start and
 * OnDestroy are private, so subclasses hook in through OnAwake, OnStart and OnReleaseResource.
 */
using UnityEngine;

/// <summary>
/// Автоматизация создание глобальных объектов с синглтоном
/// </summary>
namespace Com
{
  public class SceneManager<T> : MonoBehaviour where T : MonoBehaviour
  {
    public static T Instance { get; private set; }

    private void Awake()
    {
      if(Instance != null && Instance != this) 
      {
        Destroy(gameObject);
        return;
      }

      // The as cast yields null when the subclass is not T, which leaves Instance null.
      Instance = this as T;

      OnAwake();
    }

    private void Start()
    {
      OnStart();
    }

    private void OnDestroy()
    {
      if (Instance == this)
        Instance = null;

      OnReleaseResource();
    }

    #region event
    protected virtual void OnAwake() 
    {
    }

    protected virtual void OnStart() 
    {
    }

    protected virtual void OnReleaseResource()
    {
    }
    #endregion
  }
}
