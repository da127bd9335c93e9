/*
 * Ad kinds, each mapped to an Appodeal flag by AdvertismentController.
 */
namespace Advertisment
{
    public enum AdType
    {
        Banner_top,
        Interstitial,
        Nonskipable,
        Rewarded
    }
}
