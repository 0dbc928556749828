using System;
using Android.Gms.Ads;

namespace InvadersAndroidGame.GameObjects.Systems
{
    /// <summary>
    /// The full-page ad's listener: raises AdLoaded when the ad reports that it has loaded.
    /// </summary>
    public class Adlistener : AdListener
    {
        public event Action AdLoaded;

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            AdLoaded?.Invoke();
        }
    }
}
