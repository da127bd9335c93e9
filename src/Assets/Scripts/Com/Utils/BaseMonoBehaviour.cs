/*
 * Gives subclasses empty virtual versions of Unity's message methods, so derived classes override
 * rather than hide them and can always call base. It also offers a helper that fits a BoxCollider
 * to a tk2d sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseMonoBehaviour : MonoBehaviour
{
  protected virtual void OnEnable()
  {
  }

  protected virtual void OnDisable()
  {
  }

  protected virtual void Awake()
  {
  }

  protected virtual void Start()
  {
  }

  protected virtual void Update()
  {
  }

  protected virtual void FixedUpdate()
  {
  }

  protected virtual void OnTriggerEnter(Collider collider)
  {
  }

  protected virtual void OnTriggerStay(Collider collider)
  {
  }

  protected virtual void OnTriggerExit(Collider collider)
  {
  }

  protected virtual void OnCollisionEnter(Collision collision)
  {
  }

  protected virtual void OnCollisionStay(Collision collision)
  {
  }

  protected virtual void OnCollisionExit(Collision collision)
  {
  }

  protected virtual void OnLevelLoaded(Scene scene, LoadSceneMode loadSceneMode)
  {
  }

  protected virtual void OnDestroy()
  {
  }

  protected virtual void OnApplicationFocus(bool status)
  {
  }

  protected virtual void OnApplicationPause(bool status)
  {
  }

  /// <summary>
  /// Fits the collider's x and y size to the sprite bounds times scaleCoef and keeps its z size and
  /// z center. The center is not scaled, so bounds of 2 × 1 with a coef of 1.5 give a 3 × 1.5 box
  /// around the same center.
  /// </summary>
  protected void ResizeCollider(tk2dSprite sprite, BoxCollider boxCollider, float scaleCoef = 1f)
  {
    Bounds spriteBounds = sprite.GetBounds();
    boxCollider.size = new Vector3(spriteBounds.size.x * scaleCoef, spriteBounds.size.y * scaleCoef, boxCollider.size.z);
    boxCollider.center = new Vector3(spriteBounds.center.x, spriteBounds.center.y, boxCollider.center.z);
  }
}
