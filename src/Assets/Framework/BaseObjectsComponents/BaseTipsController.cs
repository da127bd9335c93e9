/*
 * Spawns star hint effects from a prefab at given transforms and tracks the ones that HideStar can
 * later hide and clear.
 */
namespace Com
{
    using System.Collections.Generic;
    using UnityEngine;

    public class BaseTipsController : SceneManager<BaseTipsController>
    {
        [SerializeField] private GameObject _starPrefab;
        private List<TipsStarAnim> _starAnims = new List<TipsStarAnim>();

        protected bool _isAnyStarShowed
        {
            get { return _starAnims.Count > 0; }
        }

        public void ShowStar(Transform tr)
        {
            TipsStarAnim anim = Instantiate(_starPrefab).GetComponent<TipsStarAnim>();
            anim.Show(tr);
            _starAnims.Add(anim);
        }

        public void ShowStar(Transform tr, int count, float delay)
        {
            TipsStarAnim anim = Instantiate(_starPrefab).GetComponent<TipsStarAnim>();
            anim.Show(tr, count, delay);
            // Only stars shown with a count of 0 are tracked, so stars given a count are neither
            // reported by _isAnyStarShowed nor hidden by HideStar.
            if (count == 0)
            {
                _starAnims.Add(anim);
            }
        }

        public void HideStar()
        {
            _starAnims.ForEach(a => a.Hide());
            _starAnims.Clear();
        }
    }
}
