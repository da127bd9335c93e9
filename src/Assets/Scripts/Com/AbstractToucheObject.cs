/*
 * Turns tk2dUIItem down, click and release events on this GameObject into virtual hooks and tracks
 * whether the item is held. Handlers are attached in OnEnable and detached in OnDisable, so hooks
 * fire only while the component is enabled. Without a tk2dUIItem nothing is attached.
 */
using UnityEngine;

namespace Com
{
  public class AbstractToucheObject : MonoBehaviour 
  {
    private tk2dUIItem _UIItem;

    protected bool IsPressed = false;

    protected virtual void Awake()
    {
      _UIItem = GetComponent<tk2dUIItem>();
    }

    protected virtual void OnEnable()
    {
      if (_UIItem != null)
      {
        _UIItem.OnDown += OnDownEvent;
        _UIItem.OnClick += OnClickEvent;
        _UIItem.OnRelease += OnReleaseEvent;
      }
    }

    protected virtual void OnDisable()
    {
      if (_UIItem != null)
      {
        _UIItem.OnDown -= OnDownEvent;
        _UIItem.OnClick -= OnClickEvent;
        _UIItem.OnRelease -= OnReleaseEvent;
      }
    }

    private void OnDownEvent()
    {
      StartDragEvent();

      ButtonPressed();
      // Set after the hooks run, so StartDragEvent and ButtonPressed still see IsPressed as false.
      IsPressed = true;
    }

    private void OnClickEvent()
    {
      ButtonAction();
      IsPressed = false;
    }

    private void OnReleaseEvent()
    {
      EndDragEvent();
      IsPressed = false;
    }

    protected virtual void ButtonPressed()
    {
    }

    protected virtual void ButtonAction()
    {
    }


    protected virtual void StartDragEvent()
    {
    }

    protected virtual void EndDragEvent()
    {
    }
  }
}
