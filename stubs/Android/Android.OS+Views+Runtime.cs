// Stands in for Mono.Android's Android.OS, Android.Views and Android.Runtime.
using System;
using System.IO;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public static class Environment
    {
        // The folder named by EXTERNAL_STORAGE (default: "sdcard" under the temp folder), created if missing.
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = global::System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "sdcard");
                }
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    public static class Process
    {
        public static int MyPid() => global::System.Environment.ProcessId;

        // The phone host keeps running: only says so.
        public static void KillProcess(int pid) => Console.WriteLine("close");
    }

    [Flags]
    public enum ParcelFileMode
    {
        ReadOnly = 0x10000000,
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal string Path { get; private set; }

        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode)
        {
            if (!file.Exists())
            {
                throw new FileNotFoundException(file.AbsolutePath);
            }
            return new ParcelFileDescriptor { Path = file.AbsolutePath };
        }
    }
}

namespace Android.Views
{
    public enum SurfaceOrientation
    {
        Rotation0,
        Rotation90,
        Rotation180,
        Rotation270,
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    internal class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Window : Java.Lang.Object
    {
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }
}

namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
        {
            return instance == null ? null : instance as TResult ?? throw new InvalidCastException($"{instance.GetType()} is not {typeof(TResult)}");
        }
    }

    public static class ResourceIdManager
    {
        // Nothing to update: the head's ids are the final ones.
        public static void UpdateIdValues()
        {
        }
    }
}
