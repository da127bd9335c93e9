/*
 * Loads the serialized level through LevelChanger one frame later, asking for an interstitial
 * first when _isLoadwithAd is set. Subclasses can reroute the load by overriding StartLoadLevel.
 */
using UnityEngine;

namespace Com.Scenes
{
  public class LevelChangerButton : AbstractButton
  {
    [SerializeField] protected LevelId _levelId;
    [SerializeField] protected bool _isLoadwithAd;

    protected override void ButtonAction()
    {
      StartLoadLevel();
    }

    protected virtual void StartLoadLevel()
    {
      SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(_levelId, true, _isLoadwithAd);
    }
  }
}
