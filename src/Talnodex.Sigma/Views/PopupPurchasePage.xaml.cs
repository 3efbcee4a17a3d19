/*
 * Shows a popup offering a one-time purchase of the pro version, with an optional remaining wait
 * time appended to the offer text. Clicking purchase connects to the billing service and buys the
 * product. On success it sets the pro flag, broadcasts "ProVersionPurchased" and closes the popup.
 * It then records the attempt through the bound MainViewModel and disconnects in every case.
 */
using Talnodex.Sigma.Animations;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.IAP;
using Plugin.DeviceInfo;
using Plugin.InAppBilling;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using FormsToolkit;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talnodex.Sigma.Interfaces;

namespace Talnodex.Sigma.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupPurchasePage : PopupPage
    {
        /// <summary>
        /// Null when BindingContext is not a MainViewModel; the click handler would then throw
        /// inside its try block and the error is swallowed.
        /// </summary>
        protected ViewModels.MainViewModel ViewModel => BindingContext as ViewModels.MainViewModel;

        public PopupPurchasePage(bool showWaitTime, long waitTime)
        {
            InitializeComponent();
            
            FormattedString formattedString = new FormattedString();

            formattedString.Spans.Add(new Span() { Text = "Purchase " });
            formattedString.Spans.Add(new Span() { Text = "Merge PDF Pro ", FontAttributes = FontAttributes.Bold });
            formattedString.Spans.Add(new Span() { Text = $"once and have full abilities:{Environment.NewLine}" });
            formattedString.Spans.Add(new Span() { Text = $"\t+ Unlimited Conversion{Environment.NewLine}" });
            formattedString.Spans.Add(new Span() { Text = $"\t+ Remove Ads" });

            if (showWaitTime)
            {
                // waitTime is read as minutes, so 135 gives "2 hours, 15 minutes".
                TimeSpan remainingTime = TimeSpan.FromMinutes(waitTime);
                formattedString.Spans.Add(new Span() { Text = $"{Environment.NewLine}or{Environment.NewLine}"});
                formattedString.Spans.Add(new Span() { Text = $"Please wait for: {remainingTime.Hours} hours, {remainingTime.Minutes} minutes" });
            }
            lblText.FormattedText = formattedString;

            // The null-conditional leaves the price blank when no product details are loaded.
            btnPurchase.Text = $"Purchase ({IAPServices.ProVersionProduct?.LocalizedPrice})";
        }

        private async void Purchase_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Returning here still runs the finally block, which disconnects from billing.
                if (Settings.IsProVersion)
                {
                    "This item already purchased".ToToast();
                    return;
                }

                if (!await CrossInAppBilling.Current.ConnectAsync())
                {
                    await DisplayAlert("Connectivity Error", "Unable to connect to the internet.", "OK");
                    return;
                }
                // A null result is treated as a purchase that did not complete.
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(IAPConstants.ProVersion, Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase, "payload", new IAPVerify());
                if (purchase != null)
                {
                    Settings.IsProVersion = true;
                    MessagingService.Current.SendMessage("ProVersionPurchased");
                    await PopupNavigation.Instance.PopAsync(true);
                }
                // The attempt is logged whether or not it succeeded; the final argument carries
                // the outcome.
                var device = DependencyService.Get<IDevice>();
                await ViewModel.InsertPurchase(CrossDeviceInfo.Current.Platform.ToString(),
                    CrossDeviceInfo.Current.Id,
                    CrossDeviceInfo.Current.Model,
                    CrossDeviceInfo.Current.Version,
                    device.PackageName,
                    device.VersionCode.ToString(),
                    IAPConstants.ProVersion,
                    purchase != null);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Disconnect failures are caught so they cannot escape the async void handler.
                try
                {
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Broadcasts and closes the popup in the same order as a successful purchase does.
        /// </summary>
        private async Task ProVersionPurchased()
        {
            MessagingService.Current.SendMessage("ProVersionPurchased");
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
