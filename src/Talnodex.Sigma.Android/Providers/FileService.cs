using Android.Net;
using Android.OS;
using Talnodex.Sigma.Interfaces;
using PCLStorage;
using Plugin.FilePicker;
using System;

namespace Talnodex.Sigma.Droid.Providers
{
    public class FileService : IFileService
    {
        private IFolder _rootFolder = null;

        /// <summary>
        /// Корневая папка хранения файлов.
        /// </summary>
        public IFolder RootFolder 
        {
            get
            {
                if (_rootFolder == null)
                {
                    var rootStorage = FileSystem.Current.GetFolderFromPathAsync(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath).Result;
                    var appName = Xamarin.Forms.Forms.Context.ApplicationInfo.LoadLabel(Xamarin.Forms.Forms.Context.PackageManager);
                    _rootFolder = rootStorage.CreateFolderAsync(appName, CreationCollisionOption.OpenIfExists).Result;
                }
                return _rootFolder;

            }
        }

        /// <param name="filePath">File path</param>
        public void OpenFile(string filePath, bool useDefaultApp = true)
        {

            if (string.IsNullOrEmpty(filePath))
                return;

            var file = new Java.IO.File(filePath);
            file.SetReadable(true);

            if (!file.Exists())
                return;

            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);

            var uri = Android.Net.Uri.FromFile(file);
            var uriType = IOUtil.GetMimeType(uri.ToString());
            intent.SetDataAndType(uri, uriType);
            intent.SetFlags(Android.Content.ActivityFlags.NewTask | Android.Content.ActivityFlags.ClearWhenTaskReset);

            try
            {
                Xamarin.Forms.Forms.Context.StartActivity(useDefaultApp ? intent : Android.Content.Intent.CreateChooser(intent, "Select App"));
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(Xamarin.Forms.Forms.Context, "No Application Available to View File", Android.Widget.ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/021430449/share-with-email-a-file-programmatically.
        /// </summary>
        public void SendFile(string filePath, bool useDefaultApp = true)
        {
            var file = new Java.IO.File(filePath);
            file.SetReadable(true);

            if (!file.Exists())
                return;

            var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);

            var uri = Android.Net.Uri.FromFile(file);
            var uriType = IOUtil.GetMimeType(uri.ToString());
            intent.SetDataAndType(uri, uriType);
            intent.SetFlags(Android.Content.ActivityFlags.NewTask | Android.Content.ActivityFlags.ClearWhenTaskReset);
            intent.PutExtra(Android.Content.Intent.ExtraStream, uri);
            try
            {
                Xamarin.Forms.Forms.Context.StartActivity(useDefaultApp ? intent : Android.Content.Intent.CreateChooser(intent, "Select App"));
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(Xamarin.Forms.Forms.Context, "No Application Available to View File", Android.Widget.ToastLength.Short).Show();
            }
        }

        public DateTime GetLastModified(string filePath)
        {
            var file = new Java.IO.File(filePath);
            DateTime converted = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            converted = converted.AddMilliseconds(file.LastModified()).ToLocalTime();
            return converted;
        }
    }
}
