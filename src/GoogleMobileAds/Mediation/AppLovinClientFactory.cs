/*
 * Gives access to the Android AppLovin client singleton through the common IAppLovinClient
 * interface.
 */
using GoogleMobileAds.Common.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{
    public class AppLovinClientFactory
    {
        public static IAppLovinClient AppLovinInstance ()
        {
            return GoogleMobileAds.Android.Mediation.AppLovin.AppLovinClient.Instance;
        }
    }
}
