/*
 * Pools T components on instances of one prefab. The constructor parks count inactive instances.
 * GetObjectFromPool activates a parked one, or makes another when none is left. ReleaseObject
 * deactivates one and parks it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com
{
    public class GenericPool<T> where T : Component
    {
        private readonly GameObject _prefab;
        private readonly Stack<T> _freeObjects = new Stack<T>();

        public GenericPool(GameObject prefab, int count)
        {
            _prefab = prefab;
            for (int i = 0; i < count; i++)
            {
                ReleaseObject(CreateObject());
            }
        }

        public T GetObjectFromPool()
        {
            var obj = _freeObjects.Count > 0 ? _freeObjects.Pop() : CreateObject();
            obj.gameObject.SetActive(true);
            return obj;
        }

        public void ReleaseObject(T obj)
        {
            obj.gameObject.SetActive(false);
            _freeObjects.Push(obj);
        }

        private T CreateObject()
        {
            // A prefab without a T component gives null here, and the following SetActive call
            // throws.
            return Object.Instantiate(_prefab).GetComponent<T>();
        }
    }
}
