/*
 * Target that swaps one item for another: it removes the item of the PanelPartInstrument on its
 * own GameObject from the inventory, shrinks and destroys itself, and adds the configured item.
 */
using UnityEngine;

namespace Com.Game
{
    public class UsePanelPartPanelObject : UsePanelPartSceneObject
    {
        [SerializeField] private InventoryObjectType _panelPartToAdd;

        public override bool IsActive
        {
            // Reports active even with no hooked quest object.
            get { return true; }
        }

        public override void Action()
        {
            BaseInventoryManager<InventoryManager>.Instance.RemoveFromInventory(this.GetComponent<PanelPartInstrument>().GetInventoryObject());
            LeanTween.scale(this.gameObject, Vector3.zero, 0.2f);
            // The destroy delay matches the 0.2 s shrink, so the tween finishes first.
            Destroy(this.gameObject, 0.2f);

            BaseInventoryManager<InventoryManager>.Instance.AddToInventory(InventoryDictionary.GetInventoryObject(_panelPartToAdd), -1);
        }
    }
}
