using Android.Views;
using Android.Graphics;
using Android.Database;
using Android.Provider;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using Talnodex.Sigma.Interfaces;

namespace Talnodex.Sigma.Droid.Providers
{
    public class AndroidDevice : IDevice
    {
        #region Public properties

        public int Brightness
        {
            get
            {
                return Android.Provider.Settings.System.GetInt(Android.App.Application.Context.ContentResolver, Settings.System.ScreenBrightness);
            }
            set
            {
                Android.Provider.Settings.System.PutInt(Android.App.Application.Context.ContentResolver, Settings.System.ScreenBrightness, value);
            }
        }

        public int BrightnessMode
        {
            get
            {
                return Android.Provider.Settings.System.GetInt(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.System.ScreenBrightnessMode);
            }
            set
            {
                Android.Provider.Settings.System.PutInt(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.System.ScreenBrightnessMode, value);
            }
        }

        public int VersionCode
        {
            get
            {
                var context = Android.App.Application.Context;
                var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                return info.VersionCode;
            }
        }

        public string VersionName
        {
            get
            {
                var context = Android.App.Application.Context;
                var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                return info.VersionName;
            }
        }

        public string PackageName
        {
            get
            {
                var context = Android.App.Application.Context;
                var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                return info.PackageName;
            }
        }

        public DeviceOrientations Orientation
        {
            get
            {
                var windowService = Android.App.Application.Context.GetSystemService(Android.App.Application.WindowService);
                var currentOrientation = (windowService.JavaCast<IWindowManager>().DefaultDisplay.Rotation);
                if((currentOrientation == SurfaceOrientation.Rotation90) || (currentOrientation == SurfaceOrientation.Rotation270))
                {
                    return DeviceOrientations.Landscape;
                }
                else
                {
                    return DeviceOrientations.Portrait;
                }
            }
        }

        #endregion

        public void SetStatusBarColor(Xamarin.Forms.Color color)
        {
            var activity = Xamarin.Forms.Forms.Context as Android.App.Activity;
            activity.Window.SetStatusBarColor(color.ToAndroid());
        }

        #region Public methods

        public void Close()
        {
            var id = Android.OS.Process.MyPid();
            Android.OS.Process.KillProcess(id);
        }

        #endregion
    }
}
