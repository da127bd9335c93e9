/*
 * A button whose click runs Action only while SetActive has left it enabled; it starts enabled.
 */
using UnityEngine;

namespace Com
{
  public class ScrollableAreaButton : AbstractButton 
  {
    private bool _isActive = true;

    protected override void ButtonAction()
    {
      if (_isActive)
        Action();
    }

    protected virtual void Action()
    {
    }

    public void SetActive(bool state)
    {
      _isActive = state;
    }
  }
}
