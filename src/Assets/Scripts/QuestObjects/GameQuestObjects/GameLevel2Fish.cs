/*
 * Moves the fish endlessly, each step tweening it over 2 to 3 s to a random point on a circle of
 * radius _raduis, then starting the next step.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2Fish : MonoBehaviour
    {
        [SerializeField]
        private GameObject _fish;
        [SerializeField]
        private float _raduis = 0.2f;

        private void Start()
        {
            StartCoroutine(MoveToNewPos());
        }

        private IEnumerator MoveToNewPos()
        {
            var coordX = Random.Range(-_raduis, _raduis);
            // Takes y on the circle for the random x, with a random sign: radius 0.2 and x 0.12
            // give y = ±0.16.
            var coordY = Mathf.Sqrt(Mathf.Pow(_raduis, 2) - Mathf.Pow(coordX, 2)) * new System.Collections.Generic.List<int> { -1, 1 }.GetRandomItem();
            var time = Random.Range(2f, 3f);
            LeanTween.moveLocal(_fish, new Vector3(coordX, coordY, 0), time);
            yield return new WaitForSeconds(time);
            StartCoroutine(MoveToNewPos());
        }
    }
}
