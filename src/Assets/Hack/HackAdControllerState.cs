/*
 * Each frame writes the ad controller's active flag, its can-show flag and the seconds since the
 * last ad, rounded to a whole number, into a text label.
 */
namespace Hack
{
    using Advertisment;
    using UnityEngine;

    public class HackAdControllerState : MonoBehaviour
    {
        [SerializeField] private tk2dTextMesh _label;
        private void Update()
        {
            string showState =
                AdvertismentController.Instance.CanShowAd.ToString();

            string activeState =
                AdvertismentController.Instance.IsAdActive.ToString();

            _label.text = string.Format("IsAdEnabled:{0},CanShowAd:{1}\nTime since last ad show:{2}", activeState, showState,
                Mathf.RoundToInt(AdvertismentController.Instance.TimeSinceLastAdShowing).ToString());
        }
    }
}
