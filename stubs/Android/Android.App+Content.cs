// Stands in for Mono.Android's Android.App, Android.Content (with .PM and .Res), Android.Util, Android.Net, Android.Provider, Android.Widget and Android.Database.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        private static Application _installed;

        // The application context of the installed package.
        public static Context Context => _installed ?? throw new InvalidOperationException("No package installed: call Android.App.Application.Install(manifestPath) first.");

        // Reads the package as Android does at install: manifest/@package, @android:versionCode, @android:versionName, application/@android:label.
        public static void Install(string manifestPath)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = XDocument.Load(manifestPath).Root;
            var packageName = (string)manifest.Attribute("package");
            var versionCode = (string)manifest.Attribute(android + "versionCode");
            var info = new PackageInfo
            {
                PackageName = packageName,
                VersionCode = versionCode == null ? 0 : int.Parse(versionCode, CultureInfo.InvariantCulture),
                VersionName = (string)manifest.Attribute(android + "versionName"),
            };
            var label = (string)manifest.Element("application")?.Attribute(android + "label") ?? packageName;
            _installed = new Application { Package = new InstalledPackage(info, label) };
        }
    }

    public class Activity : Context
    {
        public Activity()
        {
            Package = Application.Context.Package;
        }

        public Window Window { get; } = new Window();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // What Android does when it starts the activity.
        public void PerformCreate(Bundle bundle) => OnCreate(bundle);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }
}

namespace Android.Content
{
    // What every context of the installed package shares.
    internal sealed class InstalledPackage
    {
        public InstalledPackage(PackageInfo info, string label)
        {
            Info = info;
            PackageManager = new PackageManager(info);
            ApplicationInfo = new ApplicationInfo(label);
        }

        public PackageInfo Info { get; }

        public PackageManager PackageManager { get; }

        public ApplicationInfo ApplicationInfo { get; }

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public Resources Resources { get; } = new Resources();
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";

        internal InstalledPackage Package { get; set; }

        public string PackageName => Package.Info.PackageName;

        public PackageManager PackageManager => Package.PackageManager;

        public ApplicationInfo ApplicationInfo => Package.ApplicationInfo;

        public ContentResolver ContentResolver => Package.ContentResolver;

        public Resources Resources => Package.Resources;

        public Java.Lang.Object GetSystemService(string name) => name == WindowService ? new WindowManager() : null;

        // No other app here: says what would be opened or shared.
        public void StartActivity(Intent intent)
        {
            var chooser = intent.Action == Intent.ActionChooser ? intent : null;
            var target = chooser?.Target ?? intent;
            var verb = target.Action == Intent.ActionView ? "open" : target.Action == Intent.ActionSend ? "share" : target.Action;
            Console.WriteLine($"{verb} {target.Data} as {target.Type}" + (chooser == null ? "" : $" (chooser: {chooser.Title})"));
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ConcurrentDictionary<string, int> SystemSettings { get; } = new ConcurrentDictionary<string, int>();
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearWhenTaskReset = 0x80000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        internal Intent Target { get; private set; }

        internal string Title { get; private set; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser) { Target = target, Title = title };

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        private readonly PackageInfo _installed;

        internal PackageManager(PackageInfo installed)
        {
            _installed = installed;
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            return packageName == _installed.PackageName ? _installed : throw new ArgumentException($"Package not found: {packageName}");
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public int VersionCode { get; set; }

        public string VersionName { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        private readonly string _label;

        internal ApplicationInfo(string label)
        {
            _label = label;
        }

        public string LoadLabel(PackageManager pm) => _label;
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 1;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class System
        {
            public const string ScreenBrightness = "screen_brightness";
            public const string ScreenBrightnessMode = "screen_brightness_mode";

            public static int GetInt(ContentResolver resolver, string name) => resolver.SystemSettings.TryGetValue(name, out var value) ? value : 0;

            public static bool PutInt(ContentResolver resolver, string name, int value)
            {
                resolver.SystemSettings[name] = value;
                return true;
            }
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Console.WriteLine($"toast: {_text}");
    }
}

namespace Android.Database
{
    // Here only because AndroidDevice.cs has `using Android.Database;`.
    public interface ICursor : IDisposable
    {
    }
}
