using Android.App;
using Android.Content.PM;
using Android.OS;
using Talnodex.Sigma.Droid.Providers;
using Talnodex.Sigma.Droid.Renderers.AdMob;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Talnodex.Sigma.Droid
{
    [Activity(Label = "Merge PDF", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);

            DependencyService.Register<FileService>();
            DependencyService.Register<AndroidDevice>();
            DependencyService.Register<WebClientEx>();
            DependencyService.Register<ToastNotifier>();
            DependencyService.Register<PdfService>();
            DependencyService.Register<AdMobInterstitial>();

            LoadApplication(new App());
        }
    }
}
