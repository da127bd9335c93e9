/*
 * States of an inventory panel part as it is dragged and used.
 */
namespace Com
{
    public enum PanelPartState
    {
        startDrag,
        endDrag,
        awayFromPanel,
        endDragUse
    }
}
