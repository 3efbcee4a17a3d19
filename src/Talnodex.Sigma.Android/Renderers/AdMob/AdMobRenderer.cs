using Talnodex.Sigma.Droid.Renderers.AdMob;
using Talnodex.Sigma.Renderers.AdMob;
using Android.Gms.Ads;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AdMobView), typeof(AdMobRenderer))]
namespace Talnodex.Sigma.Droid.Renderers.AdMob
{
    public class AdMobRenderer : ViewRenderer<AdMobView, AdView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<AdMobView> e)
        {
            base.OnElementChanged(e);

            if(Control == null && e.NewElement != null)
            {
                var context = Xamarin.Forms.Forms.Context;
                var adView = new AdView(context);
                adView.AdListener = new AdmobBannerListener(e.NewElement, adView);
                adView.AdSize = MapSize(e.NewElement.AdSize);
                adView.AdUnitId = e.NewElement.AdUnitId;
                var request = new AdRequest.Builder();
                request.AddTestDevice("694151525FA4EC3040FEE3339F7C5E16"); //M9 Plus Lolipop deviceId
                request.AddTestDevice("EEA19EC589F5BE94FEDC9F1871044CBD"); //Huawei P10 deviceId  
                request.AddTestDevice("B3EEABB8EE11C2BE770B684D95219ECB"); //Huawei P10 deviceId
                adView.LoadAd(request.Build());
                SetNativeControl(adView);
            }
        }

        private AdSize MapSize(AdSizeEx adSize) => adSize switch
        {
            AdSizeEx.Banner => AdSize.Banner,
            AdSizeEx.Fluid => AdSize.Fluid,
            AdSizeEx.FullBanner => AdSize.FullBanner,
            AdSizeEx.LargeBanner => AdSize.LargeBanner,
            AdSizeEx.Leaderboard => AdSize.Leaderboard,
            AdSizeEx.MediumRectangle => AdSize.MediumRectangle,
            AdSizeEx.SmartBanner => AdSize.SmartBanner,
            AdSizeEx.WideSkyscraper => AdSize.WideSkyscraper,
            _ => AdSize.Banner,
        };
    }



    public class AdmobBannerListener : AdListener
    {
        private readonly AdMobView _adModView;
        private readonly AdView _adView;

        public AdmobBannerListener(AdMobView holder, AdView adView)
        {
            _adModView = holder;
            _adView = adView;
        }

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();

            var density = Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.Density;
            var widthInPixels = _adView.AdSize.GetWidthInPixels(Xamarin.Forms.Forms.Context);
            var heightInPixels = _adView.AdSize.GetHeightInPixels(Xamarin.Forms.Forms.Context);
            var widthInDp = widthInPixels/density;
            var heightInDp = heightInPixels/density;

            _adModView.OnAdMobViewLoaded(widthInDp, heightInDp);
        }
    }
}
