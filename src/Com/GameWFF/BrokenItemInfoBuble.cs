/*
 * Shows a speech bubble listing the parts needed to repair a broken item, then closes itself after
 * the next tap. Init must run first: it stores the breaking record, sizes the bubble from the step
 * count and places a non-draggable copy of each step's panel part into preset slots. Update
 * watches for a touch or mouse click and starts CloseBuble, which waits, fades the sprites, raises
 * OnCloseBuble and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Com.GameWFF
{
    public class BrokenItemInfoBuble : MonoBehaviour
    {
        [SerializeField]
        private tk2dSlicedSprite _bubleSprite;
        [SerializeField]
        private List<BrokenItemInfoBubleWps> _wps;

        private WorkForAlmevexBreaking _breaking;
        private bool _isClosed;

        public event Action OnCloseBuble;

        public void Init(WorkForAlmevexBreaking breaking)
        {
            _breaking = breaking;
            // Above the origin the whole bubble is flipped vertically, e.g. y = 3 gives scaleY -1;
            // each part then gets y scale -0.7, so its net scale is +0.7 and it stays upright.
            var scaleY = transform.position.y>0 ? -1 : 1;
            transform.localScale = new Vector3(1, scaleY, 1);
            _bubleSprite.dimensions = GetBubleDimensions();
            _bubleSprite.transform.localPosition = new Vector3(2.22f, 0, 0);
            var counter = 0;
            foreach (var breakingInner in _breaking.CurrentInnerBreaking.BreakingInnerSteps)
            {
                var panelPart = Instantiate(Resources.Load(breakingInner.PanelPartResourcesPath)) as GameObject;
                panelPart.transform.parent = _wps[_breaking.CurrentInnerBreaking.BreakingInnerSteps.Count - 1].Wps[counter++];
                panelPart.transform.localPosition = Vector3.zero;
                panelPart.transform.localScale = new Vector3(.7f, scaleY *.7f,1);
                panelPart.transform.GetComponent<WorkForAlmevexInventoryObject>().DragEnabled = false;
                // Sprites tagged CheckMark on unfinished steps are left out of the sorting and
                // alpha changes below.
                var spr = breakingInner.IsComplete
                   ? panelPart.GetComponentsInChildren<tk2dSprite>().ToList()
                   : panelPart.GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();

                spr.ForEach(a=>{a.SortingOrder = -9;});
                spr.ForEach(a => { a.SetAlpha(1, 0); });
            }
        }

        private Vector2 GetBubleDimensions()
        {
            switch (_breaking.CurrentInnerBreaking.BreakingInnerSteps.Count)
            {
                case 2:
                    return new Vector2(550, 400);

                case 3:
                    return new Vector2(700, 400);

                case 4:
                    return new Vector2(550, 550);

                // Covers a single step and any count above four.
                default:
                    return new Vector2(400, 400);
            }
        }

        private void Update()
        {
            // _isClosed stops later taps from starting the closing coroutine again.
            if (!_isClosed && (Input.touchCount > 0 || Input.GetMouseButtonDown(0)))
            {
                StartCoroutine(CloseBuble());
            }
        }

        private IEnumerator CloseBuble()
        {
            _isClosed = true;
            yield return new WaitForSeconds(1);
            GetComponentsInChildren<tk2dSprite>().ToList().ForEach(a => { a.SetAlpha(.2f, 0); });
            yield return new WaitForSeconds(.2f);
            if (OnCloseBuble != null)
                OnCloseBuble();
            Destroy(gameObject);
        }
    }

    public class BrokenItemInfoBubleWps : MonoBehaviour
    {
        public List<Transform> Wps;
    }
}
