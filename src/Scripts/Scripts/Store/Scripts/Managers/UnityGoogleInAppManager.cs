/*
 * A Google Play backend on Unity IAP that extends the base configuration by setting the Google
 * Play public key on the IGooglePlayConfiguration extension.
 */
using Com;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Store
{
    public class UnityGoogleInAppManager : UnityIAPManager
    {
        public static readonly string Token = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        protected override ConfigurationBuilder GetConfigurationBuilder()
        {
            ConfigurationBuilder builder = base.GetConfigurationBuilder();
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(Token);
            return builder;
        }
    }

}
