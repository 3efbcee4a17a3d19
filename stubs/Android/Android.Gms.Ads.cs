// Stands in for Xamarin.GooglePlayServices.Ads: no ad is ever loaded or shown.
using Android.Content;

namespace Android.Gms.Ads
{
    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdLoaded()
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize : Java.Lang.Object
    {
        private readonly int _width;
        private readonly int _height;

        private AdSize(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public static AdSize Banner { get; } = new AdSize(320, 50);
        public static AdSize Fluid { get; } = new AdSize(-3, -4);
        public static AdSize FullBanner { get; } = new AdSize(468, 60);
        public static AdSize LargeBanner { get; } = new AdSize(320, 100);
        public static AdSize Leaderboard { get; } = new AdSize(728, 90);
        public static AdSize MediumRectangle { get; } = new AdSize(300, 250);
        public static AdSize SmartBanner { get; } = new AdSize(-1, -2);
        public static AdSize WideSkyscraper { get; } = new AdSize(160, 600);

        public int GetWidthInPixels(Context context) => (int)(_width * context.Resources.DisplayMetrics.Density);

        public int GetHeightInPixels(Context context) => (int)(_height * context.Resources.DisplayMetrics.Density);
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public bool IsLoaded => false;

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }
    }

    public class AdView : Java.Lang.Object
    {
        public AdView(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public AdSize AdSize { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
        }
    }
}
