/*
 * A base button that requires the collider and tk2dUIItem the touch hooks need.
 */
using Com;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(tk2dUIItem))]
public abstract class AbstractButton : AbstractToucheObject
{
  protected override void ButtonPressed()
  {
      
  }

  protected override void ButtonAction()
  {
  }
}
