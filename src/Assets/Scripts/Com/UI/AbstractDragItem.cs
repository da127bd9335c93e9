/*
 * A base for draggable items: the inherited down and release hooks set IsDrag, then call the
 * subclass's StartDrag or EndDrag.
 */
using UnityEngine;

namespace Com
{
  [RequireComponent(typeof(tk2dUIDragItem))]
  public abstract class AbstractDragItem : AbstractToucheObject
  {
    protected bool _isDragAvalibal = true;
    protected tk2dUIDragItem _dragItem;
    private bool _isDrag = false;

    public virtual bool DragEnabled
    {
      get { return _isDragAvalibal; }
      set 
      { 
        _isDragAvalibal = value; 

        // Turning dragging off also disables the collider and the tk2dUIDragItem, so touches stop.
        // _dragItem is cached in Awake, so the setter needs Awake to have run.
        GetComponent<Collider>().enabled = value;
        _dragItem.enabled = value;
      }
    }

    public bool IsDrag
    {
      get { return _isDrag; }

      set
      {
        _isDrag = value;
      }
    }

    protected override void Awake()
    {
      base.Awake();

      _dragItem = transform.GetComponent<tk2dUIDragItem>();
    }

    protected override void StartDragEvent()
    {
      IsDrag = true;
      StartDrag();
    }

    protected override void EndDragEvent()
    {
      IsDrag = false;
      EndDrag();
    }

    protected abstract void StartDrag();

    protected abstract void EndDrag();
  }
}
