using System;
using System.Threading.Tasks;    
using Talnodex.Sigma.Interfaces;


namespace Talnodex.Sigma.Droid.Providers
{
    public class ToastNotifier : IToastNotifier
    {
        public Task<bool> Notify(ToastNotificationType type, string title, string description, TimeSpan duration, object context = null)
        {
            var completionSource = new TaskCompletionSource<bool>();
            Android.Widget.Toast.MakeText(Xamarin.Forms.Forms.Context, description, Android.Widget.ToastLength.Short).Show();
            completionSource.SetResult(true);
            return completionSource.Task;
        }
    }
}
