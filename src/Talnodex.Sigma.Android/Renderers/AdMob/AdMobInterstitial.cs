using Talnodex.Sigma.Renderers.AdMob;
using Android.App;
using Android.Runtime;
using Android.Gms.Ads;

namespace Talnodex.Sigma.Droid.Renderers.AdMob
{
    public class AdMobInterstitial : IAdMobInterstitial
    {
        private readonly InterstitialAd _ad;

        public AdMobInterstitial()
        {
            var context = Application.Context;
            _ad = new InterstitialAd(context);
            var listener = new InterstitialAdListener(this, _ad);
            _ad.AdListener = listener;
        }

        public string AdUnitId
        {
            get { return _ad.AdUnitId; }
            set
            {
                if(string.IsNullOrEmpty(_ad.AdUnitId))
                {
                    _ad.AdUnitId = value;
                }
            }
        }

        public void Load()
        {
            var request = new AdRequest.Builder();
            request.AddTestDevice("694151525FA4EC3040FEE3339F7C5E16"); //M9 Plus Lolipop deviceId
            request.AddTestDevice("EEA19EC589F5BE94FEDC9F1871044CBD"); //Huawei P10 deviceId  
            request.AddTestDevice("B3EEABB8EE11C2BE770B684D95219ECB"); //Huawei P10 deviceId

            _ad.LoadAd(request.Build());
        }

        public void Show()
        {
            if (_ad == null) return;
            if(_ad.IsLoaded)
            {
                _ad.Show();
            }
            else
            {
                Load();
            }
        }
    }

    public class InterstitialAdListener : AdListener
    {
        private readonly InterstitialAd _ad;
        private readonly AdMobInterstitial _holder;

        public InterstitialAdListener(AdMobInterstitial holder, InterstitialAd ad)
        {
            _holder = holder;
            _ad = ad;
        }

        public override void OnAdClosed()
        {
            base.OnAdClosed();
            _holder.Load();
        }
    }
}
