/*
 * Base for objects shown on an inventory panel. It gathers the tk2d sprites beneath it, leaving
 * out those tagged CheckMark, and fades them in or out on show and hide. Subclasses react through
 * SetDragState and raise the static OnPanelPartDrag event, which all instances share. The sprite
 * list is rebuilt in Awake and OnEnable and emptied in OnDisable, so fades reach sprites only
 * while the object is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
    public class BasePanelObject : AbstractDragItem
    {
		protected List<tk2dSprite> _sprites = new List<tk2dSprite>();

        public static event Action<PanelPartState> OnPanelPartDrag;

        public override bool DragEnabled
        {
            get
            {
                return _isDragAvalibal;
            }
            set
            {
                _isDragAvalibal = false;
                GetComponent<Collider>().enabled = false;
                _dragItem.enabled = false;
            }
        }

        protected override void Awake()
        {
			base.Awake();
			// Sprites tagged CheckMark are filtered out, so show and hide fades never change their
			// alpha.
			_sprites = GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();
            OnAwake();
        }

        protected virtual void OnAwake()
        {
            // Assigning DragEnabled switches off the collider and _dragItem, so a panel object
            // starts out not draggable; an override of OnAwake replaces this step.
            DragEnabled = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _sprites = GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clearing the list here pairs with the rebuild in OnEnable; a Show or Hide call made
            // while disabled fades nothing.
            _sprites.Clear();
        }

        /// <summary>
        /// A positive time fades the sprites in over that time; zero or less sets full alpha at
        /// once. SetDragState(true) runs in both cases.
        /// </summary>
        public void ShowPanelObject(float time)
        {
            if (time > 0)
            {                
                _sprites.ForEach(a => a.ShowFromAlpha(time));
            }
            else
            {
                _sprites.ForEach(a => a.SetAlpha(1f, 0f));
            }
            SetDragState(true);
        }

        public void HidePanelObject(float time)
        {
            // While the object is being dragged its sprites keep their alpha, but
            // SetDragState(false) still runs.
            if (!IsDrag)
            {
                if (time > 0)
                {
                    _sprites.ForEach(a => a.HideToAlpha(time));
                }
                else
                {
                    _sprites.ForEach(a => a.SetAlpha(0f, 0f));
                }
            }
            SetDragState(false);
        }

        protected virtual void SetDragState(bool state)
        {
            
        }

        protected override void StartDrag()
        {
            
        }

        protected override void EndDrag()
        {
            
        }

        /// <summary>
        /// The event is static, so every subscriber hears drags from all panel objects; with no
        /// subscribers nothing happens.
        /// </summary>
        protected void PanelPartDragEvent(PanelPartState state)
        {
            if (OnPanelPartDrag != null)
            {
                OnPanelPartDrag(state);
            }
        }
    }
}
