/*
 * Lets the user build a list of PDF files to merge and hands them to the library tab for merging.
 * For free users, the add button first runs a device check through the view model, then asks for
 * storage permission and opens the file picker; each picked PDF joins the view model's merge list,
 * and swiping a row far enough removes it. The process button needs at least two files: it
 * switches the parent tabbed page to its second tab, creates a uniquely named output file and
 * passes the inputs and output to that tab's page. The pro-version setting controls the ad banner
 * and the Purchase toolbar item, which are refreshed when the page appears and when a purchase
 * message arrives.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Interfaces;
using Talnodex.Sigma.Models;
using Talnodex.Sigma.Renderers.AdMob;
using Talnodex.Sigma.ViewModels;
using FormsToolkit;
using Plugin.DeviceInfo;
using Plugin.FilePicker;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Talnodex.Sigma.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddFilePage
    {
        /// <summary>
        /// Null when the binding context is not a MainViewModel, so the handlers below need the
        /// context set before they run.
        /// </summary>
        protected MainViewModel ViewModel => BindingContext as MainViewModel;

        public AddFilePage()
        {
            InitializeComponent();

            fabAddFile.Clicked += AddButtonClicked;
            fabProcess.Clicked += async (o, e) => await MergeProcessClicked();

            // Refreshes on purchase, so the Purchase toolbar item goes away without waiting for
            // the page to reappear.
            MessagingService.Current.Subscribe("ProVersionPurchased", service => { UpdateUI(); });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            UpdateUI();

            // The flag lives on the view model, so the banner is added at most once per view model
            // however often the page appears.
            if (ViewModel.IsAddNewInitialized)
                return;

            ViewModel.IsAddNewInitialized = true;

            if (!Settings.IsProVersion)
            {
                var adView = new AdMobView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    AdSize = AdSizeEx.SmartBanner,
                    AdUnitId = AdmobId.AdsSmallBanner
                };

                stackContent.Children.Add(adView);
            }
        }

        private async void PurchasePage_OnClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PopupPurchasePage(false, 0) { BindingContext = ViewModel });
        }

        private void RateUs_OnClicked(object sender, EventArgs e)
        {
            var url = string.Empty;

            // On any other platform the url stays empty.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    url = Constants.AppInfo.AndroidUrl;
                    break;
                case Device.iOS:
                    url = Constants.AppInfo.iOSUrl;
                    break;
            }

            Device.OpenUri(new Uri(url));
        }

        /// <summary>
        /// While a row is being swiped, paging on the Android tabbed parent is turned off so the
        /// gesture does not also change tabs; completion turns it back on.
        /// </summary>
        private void RadListView_OnItemSwipeStarting(object sender, ItemSwipeStartingEventArgs e)
        {
            (Parent as MainPage)?.On<Android>().DisableSwipePaging();
        }

        private void RadListView_OnItemSwipeCompleted(object sender, ItemSwipeCompletedEventArgs e)
        {
            (Parent as MainPage)?.On<Android>().EnableSwipePaging();

            (sender as RadListView)?.EndItemSwipe();

            // Either direction counts: an offset of 120 or -120 removes the file, while 60 or -60
            // leaves it in the list.
            if (e.Offset >= 100 || e.Offset <= -100)
                ViewModel.RemoveMergeFile(e.Item as FileInfo);
        }

        private async void AddButtonClicked(object sender, EventArgs e)
        {
            // The check runs only while the merge list is empty, so a free user's later additions
            // go straight to the picker.
            if (!Settings.IsProVersion && ViewModel.IsMergeEmpty)
            {
                // Hides the floating buttons during the remote check so they cannot be tapped
                // again meanwhile.
                stackFab.IsVisible = false;

                var service = DependencyService.Get<IDevice>();

                var status = await ViewModel
                    .CanProcess(CrossDeviceInfo.Current.Id, CrossDeviceInfo.Current.Model, CrossDeviceInfo.Current.Version, service.PackageName);

                // A positive status stops the add: the status goes to the purchase popup and the
                // picker is never opened.
                if (status > 0)
                {
                    await PopupNavigation.Instance.PushAsync(new PopupPurchasePage(true, status) { BindingContext = ViewModel });
                    stackFab.IsVisible = true;
                    return;
                }

                stackFab.IsVisible = true;
            }

            await StartProcess();
        }

        private async Task StartProcess()
        {
            if (!await RequestPermission(Permission.Storage))
            {
                await DisplayAlert("External Storage Denied", "Can not continue, try again.", "OK");
                return;
            }

            var file = await CrossFilePicker.Current.PickFile(new[] { "application/pdf" });

            if (file == null)
                return;

            // FileSize is the byte length of the picked data, and the stream stays on the item for
            // the later merge.
            var fileItem = new FileInfo
            {
                Icon = "pdf",
                FileName = file.FileName,
                FilePath = file.FilePath,
                Extension = ".pdf",
                FileSize = file.DataArray.Length,
                Stream = file.GetStream()
            };

            ViewModel.AddMergeFile(fileItem);
        }

        private async Task MergeProcessClicked()
        {
            var tabbedPage = Parent as MainPage;
            if (tabbedPage == null)
                return;

            if (ViewModel.MergeItems.Count < 2)
            {
                "You need select at least 2 files to merge".ToToast(ToastNotificationType.Info);
                return;
            }

            // The tab switch happens first, with a 500 ms pause before the output file is created.
            tabbedPage.CurrentPage = tabbedPage.Children[1];
            await Task.Delay(500);

            // GenerateUniqueName keeps an existing file of the same name from being overwritten,
            // so Output uses the name and path actually created.
            var outputFile = await DependencyService.Get<IFileService>()
                .RootFolder.CreateFileAsync("Merged File.pdf", PCLStorage.CreationCollisionOption.GenerateUniqueName);

            // Output size is only the sum of the input sizes, so inputs of 1,200 and 800 bytes
            // give 2,000.
            var fileItem = new FileItem
            {
                Input = ViewModel.MergeItems.ToArray(),
                Output = new FileInfo
                {
                    FileName = outputFile.Name,
                    FilePath = outputFile.Path,
                    FileSize = ViewModel.MergeItems.Sum(p=> p.FileSize),
                    Extension = ".pdf",
                    Icon = FileExtensions.DefaultIcon(".pdf")
                },
                FileStatus = FileStatus.Init
            };

            // ToArray has already copied the inputs into the new item, so clearing the merge list
            // leaves the item's inputs intact.
            ViewModel.ClearMergeFiles();

            var libraryPage = tabbedPage.Children[1] as LibraryPage;
            // If the second tab is not a LibraryPage, the list has already been cleared and
            // nothing is added.
            if (libraryPage != null)
                await libraryPage.AddNewFile(fileItem);
        }

        private void UpdateUI()
        {
            if (Settings.IsProVersion)
            {
                // Removes only a first item whose text is Purchase, so later calls leave the other
                // toolbar items alone.
                if (ToolbarItems[0].Text == "Purchase")
                {
                    ToolbarItems.RemoveAt(0);
                }
            }
        }

        private async Task<bool> RequestPermission(Permission permission)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

            // A request is made only when the current status is not granted.
            if (status != PermissionStatus.Granted)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                {
                    await DisplayAlert($"Need {permission} Permission", $"MergePDF need {permission} permission to continue", "OK");
                }

                var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                // If the results lack this permission, status keeps its earlier non-granted value
                // and the method returns false.
                if (results.ContainsKey(permission))
                    status = results[permission];
            }

            return status == PermissionStatus.Granted;
        }
    }
}
