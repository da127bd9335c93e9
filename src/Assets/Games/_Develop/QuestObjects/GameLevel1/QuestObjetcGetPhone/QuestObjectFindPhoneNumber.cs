/*
 * Pick-up whose OnClick override only enables the given renderer, making its sprite visible.
 */
using UnityEngine;

namespace Com.Game.Level1
{
    public class QuestObjectFindPhoneNumber : PickUpObject
    {
        [SerializeField] private Renderer _sprite;

        protected override void OnClick()
        {
            _sprite.enabled = true;
        }
    }
}
