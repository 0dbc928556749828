/*
 * Builds a full-screen interstitial ad for a given unit id. The CustomBuild extension then
 * requests it with a default AdRequest and returns the same ad. The caller decides when to show
 * it, once it has loaded.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Common.Apis;

namespace InvadersAndroidGame.GameObjects.Systems
{
    public static class Ads
    {
        public static InterstitialAd ConstructFullPageAd(Context con, string UnitID)
        {
            InterstitialAd FinalAd;
            FinalAd = new InterstitialAd(con);
            FinalAd.AdUnitId = UnitID;
            return FinalAd;

        }
        //this method requests an ad for the interstitial
       public static InterstitialAd CustomBuild(this InterstitialAd ad)
        {
            var adBuilder = new AdRequest.Builder();
            ad.LoadAd(adBuilder.Build());
            return ad;
        }
    }

}
