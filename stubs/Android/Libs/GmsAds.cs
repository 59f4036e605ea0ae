// Stand-in for Google Mobile Ads (Android.Gms.Ads): ads load and show nothing; a load request ends with OnAdFailedToLoad(no fill) on the UI queue.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) { }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeNoFill = 3;

        AdRequest() { }

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdFailedToLoad(int errorCode) { }
        public virtual void OnAdLoaded() { }

        internal static void NoFill(AdListener listener)
        {
            if (listener != null)
            {
                new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => listener.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill));
            }
        }
    }

    public class AdView : ViewGroup
    {
        public AdView(Context context) : base(context) { }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        /// <summary>
        /// Never loads an ad: a set listener is told of no fill through the main looper, where the
        /// real view fetches an ad.
        /// </summary>
        public void LoadAd(AdRequest request) => AdListener.NoFill(AdListener);
    }

    public sealed class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => AdListener.NoFill(AdListener);

        /// <summary>
        /// Shows nothing, unlike the real InterstitialAd.
        /// </summary>
        public void Show() { }
    }
}
