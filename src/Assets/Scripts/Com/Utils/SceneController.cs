/*
 * Generic per-type singleton base: the first instance to awake registers itself and runs OnAwake,
 * and any later one destroys its whole GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Базовый контроллер сцены
/// </summary>
public class SceneController<T> : BaseMonoBehaviour where T : BaseMonoBehaviour
{
  public static T Instance { get; private set; }

  protected override void Awake()
  {
    if (Instance != null && Instance != this) 
    {
      Destroy(gameObject);
      return;
    }

    Instance = this as T;

    OnAwake();
  }

  protected override void OnDestroy()
  {
    if (Instance == this)
      Instance = null;

    // This also runs for a destroyed duplicate, whose OnAwake never ran.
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
