/// <summary>
/// Constant store identifiers; RateController.RateNow opens VotingURL.
/// </summary>
public class ServicesIds {
    public const string PlayStoreAppId = "";
    public const string VotingURL = "market://details?id=YOUR_PLAY_STORE_APP_ID"; //URL для Android   
}
