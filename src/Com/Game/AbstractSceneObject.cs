/*
 * Scene target that quest objects hook through OnAction; subclasses raise it.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public abstract class AbstractSceneObject : MonoBehaviour
    {
        public event Action OnAction;
        public int Priority;
        public Transform TutorHandWp;

        protected void OnActionEvent()
        {
            if (OnAction != null)
            {
                OnAction();
            }
        }

        public virtual bool IsActive
        {
            get
            {
                if (OnAction != null)
                {
                    // Any attached handler counts, so this reports whether some quest object
                    // currently hooks this target.
                    return OnAction.GetInvocationList().Length > 0;
                }
                return false;
            }
        }
    }
}
