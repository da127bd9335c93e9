/*
 * Loads the scene whose name equals the LevelId's name, either at once or one frame later through
 * a coroutine. It can ask AdvertismentController for an interstitial first, and the load goes
 * ahead whether or not the ad shows.
 */
using System.Collections;
using Advertisment;
using UnityEngine;

namespace Com
{
  public class LevelChanger : SingletonMonoBehaviour<LevelChanger>
  {
    public void StartLoadLevel(LevelId levelId, bool isAsync = false, bool showAd = false)
    {
      if (showAd)
        AdvertismentController.Instance.Show(AdType.Interstitial);

      if (isAsync)
        StartCoroutine(LoadLevelNextFrame(levelId));
      else
        LoadLevel(levelId);
    }

    private IEnumerator LoadLevelNextFrame(LevelId levelId)
    {
      yield return null;
      LoadLevel(levelId);
    }

    private void LoadLevel(LevelId levelId)
    {
      UnityEngine.SceneManagement.SceneManager.LoadScene(levelId.ToString());
    }
  }
}
