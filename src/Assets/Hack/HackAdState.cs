/*
 * Writes the tracked ad type and whether AdvertismentController reports it available into a text
 * label, refreshing every frame.
 */
namespace Hack
{
    using Advertisment;
    using UnityEngine;

    public class HackAdState : MonoBehaviour
    {
        [SerializeField] private AdType _trackedAd;
        [SerializeField] private tk2dTextMesh _label;
        private void Update()
        {
            _label.text = _trackedAd + " is available:" +
                          AdvertismentController.Instance.IsAvailable(_trackedAd).ToString();
        }
    }
}
