using Talnodex.Sigma.IAP;
using Talnodex.Sigma.Renderers.AdMob;
using Talnodex.Sigma.Views;
using Xamarin.Forms;

namespace Talnodex.Sigma
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(new MainPage());
        }

        protected override async void OnStart()
        {
            // prepare interstitial ads
            var interstitial = DependencyService.Get<IAdMobInterstitial>(DependencyFetchTarget.GlobalInstance);
            interstitial.AdUnitId = AdmobId.AdsInterstitial;
            interstitial.Load();

            // load in-app product and purchases
            await IAPServices.EnsureDataLoaded();
        }
    }
}
