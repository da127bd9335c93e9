/*
 * Quest object base, derived from the tap type, with an Animator for subclasses.
 */
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public abstract class AbstractAnimationObject : TapQuestObject
    {
        [SerializeField] protected Animator _animator;
    }
}
