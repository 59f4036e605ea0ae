/*
 * Records the result of an ad load in LayoutFactory's static AdSuccess and AdError fields, then
 * passes each event on to the base AdListener.
 */
using Android.Gms.Ads;

namespace DesignLibrary_Tutorial
{
    class CustomAdListener : AdListener
    {
        public override void OnAdFailedToLoad(int errorCode)
        {
            LayoutFactory.AdError = errorCode;
            LayoutFactory.AdSuccess = false;
            base.OnAdFailedToLoad(errorCode);
        }

        public override void OnAdLoaded()
        {
            LayoutFactory.AdSuccess = true;
            base.OnAdLoaded();
        }
    }
}
