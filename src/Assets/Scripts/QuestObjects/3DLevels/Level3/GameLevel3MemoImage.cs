/*
 * Plays a timed reveal of a fruit: a large copy fades in, is reparented under _parent and tweened
 * to Vector3.zero at double size, then shrinks back onto the small fruit sprite, which fades in
 * while the question mark fades out and a puff effect spawns on it. EnterState marks the object
 * Complete 7 seconds after starting (0.5 + 1.3 + 2 + 0.2 + 3). LoadActive skips the whole sequence
 * by going straight to Complete, and LoadComplete sets the small fruit visible and the question
 * mark hidden without animation.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3MemoImage : AbstractQuestObject
    {
        [SerializeField]
        private tk2dSprite _fruitSprite;
        [SerializeField]
        private tk2dTextMesh _questionMark;
        [SerializeField]
        private GameObject _puffsAnimPrefab;
        [SerializeField]
        private Transform _parent;
        [SerializeField]
        private GameObject _bigFruit;
        [SerializeField]
        private tk2dSprite _bigFruitSprite;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0.5f);
            _bigFruitSprite.SetAlpha(1f);
            yield return new WaitForSeconds(1.3f);
            _bigFruit.transform.parent = _parent;
            LeanTween.move(_bigFruit, Vector3.zero, 0.2f);
            LeanTween.scale(_bigFruit, new Vector3(2, 2, 1), 0.2f);
            BaseQuestManager.WorldSetPosition(47, 2);
            yield return new WaitForSeconds(2);
            LeanTween.scale(_bigFruit, Vector3.zero, 0.2f);
            LeanTween.move(_bigFruit, _fruitSprite.transform.position, 0.2f);
            // Waits out the 0.2 s shrink-and-move tween so the sprite swap happens as the big
            // fruit arrives.
            yield return new WaitForSeconds(0.2f);
            _bigFruitSprite.HideToAlpha(0f);
            _fruitSprite.ShowFromAlpha();
            _questionMark.SetAlpha(0, 0.2f);
            var puffs = Instantiate(_puffsAnimPrefab);
            // Same x and y as the small fruit but 0.1 less on z, so the effect sits at the fruit.
            puffs.transform.position = new Vector3(_fruitSprite.transform.position.x, _fruitSprite.transform.position.y, _fruitSprite.transform.position.z - 0.1f);
            yield return new WaitForSeconds(3);
            State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            State = QuestObjectState.Complete;
        }

        protected override void LoadComplete()
        {
            _fruitSprite.SetAlpha(1);
            _questionMark.SetAlpha(0);
        }
    }
}
