/*
 * Gives access to the Android Chartboost client singleton through the common IChartboostClient
 * interface.
 */
using GoogleMobileAds.Common.Mediation.Chartboost;

namespace GoogleMobileAds.Mediation
{
    public class ChartboostClientFactory
    {
        public static IChartboostClient ChartboostInstance ()
        {
            return GoogleMobileAds.Android.Mediation.Chartboost.ChartboostClient.Instance;
        }
    }
}
