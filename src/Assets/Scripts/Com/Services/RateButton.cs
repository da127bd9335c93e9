/*
 * Tapping passes RateController.RateNow to InternetConnection.CheckConnection, with null as the
 * second callback and a transition message type.
 */
using Com;
using Com.Services;
using Com.Services.Statistics;

public class RateButton : AbstractButton 
{
    #region private methods
    
    protected override void ButtonAction()
    {
        InternetConnection.CheckConnection(SingletonMonoBehaviour<RateController>.Instance.RateNow, null, InternetConnection.InternetFailedMessageType.transition);
    }

    #endregion
}
