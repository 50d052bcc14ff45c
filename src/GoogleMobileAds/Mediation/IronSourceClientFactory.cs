/*
 * Gives access to the Android IronSource client singleton through the common IIronSourceClient
 * interface.
 */
using GoogleMobileAds.Common.Mediation.IronSource;

namespace GoogleMobileAds.Mediation
{
    public class IronSourceClientFactory
    {
        public static IIronSourceClient IronSourceInstance ()
        {
            return GoogleMobileAds.Android.Mediation.IronSource.IronSourceClient.Instance;
        }
    }
}
