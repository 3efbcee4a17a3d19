/*
 * Shows the library of converted files and runs a merge of several input files. AddNewFile puts a
 * progress card at the top of containerNewItem. UploadFile then sends the inputs one at a time:
 * each completion handler starts the next index and adds the returned id to a shared list. After
 * the last upload, ProcessFile calls the supplied merge delegate, DownloadFile fetches the result
 * and writes it into the root folder, and ShowResult either shows the card's error panel or saves
 * the item into the JSON list in Settings.Items. The drawer options act on ViewModel.CurrentItem,
 * so they depend on PopupInfo_OnTapped having set it first.
 */
using Talnodex.Sigma.Interfaces;
using Talnodex.Sigma.Models;
using Talnodex.Sigma.Renderers.View;
using Talnodex.Sigma.ViewModels;
using FFImageLoading.Forms;
using FormsToolkit;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talnodex.Sigma.Renderers.AdMob;
using Talnodex.Sigma.Renderers.Button;
using Talnodex.Sigma.Renderers.ListView;
using Helper = Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Helpers;
using Rg.Plugins.Popup.Services;

namespace Talnodex.Sigma.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LibraryPage : ContentPage
    {
        /// <summary>
        /// Handlers below use this without a null check, so they rely on the BindingContext being a
        /// MainViewModel.
        /// </summary>
        protected MainViewModel ViewModel => BindingContext as MainViewModel;

        public LibraryPage()
        {
            InitializeComponent();

            // UpdateUI runs as soon as the purchase message arrives, so the Purchase toolbar item
            // goes away without waiting for the page to reappear.
            MessagingService.Current.Subscribe("ProVersionPurchased", service =>
            {
                UpdateUI();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, before the one-time guard below, so a purchase made
            // elsewhere shows up each time the page returns.
            UpdateUI();

            // The flag lives on the view model, so the loading and banner setup below run once per
            // view model rather than on every appearance, which keeps a second banner out of
            // stackContent.
            if (ViewModel.IsLibraryInitialized)
            {
                return;
            }

            ViewModel.IsLibraryInitialized = true;

            // Items load only when the list is empty, so a view model that already holds items is
            // not reloaded here.
            if (ViewModel.Items.Count <= 0)
            {
                ViewModel.LoadItemsCommand.Execute(null);
            }

            //Add banner
            if (!Helper.Settings.IsProVersion)
            {
                //Create banner
                var admob = new AdMobView()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    AdSize = AdSizeEx.SmartBanner,
                    AdUnitId = AdmobId.AdsSmallBanner
                };

                // Add to banner
                stackContent.Children.Add(admob);
            }
        }

        private void UpdateUI()
        {
            // Removal depends on the first toolbar item's text being "Purchase"; once it is gone
            // the check fails for the new first item, so later calls remove nothing.
            if (Helper.Settings.IsProVersion && ToolbarItems[0].Text == "Purchase")
            {
                ToolbarItems.RemoveAt(0);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Back closes an open drawer and returns true to consume the press; default back
            // navigation runs only when the drawer is closed or absent.
            if (radSideDrawer != null && radSideDrawer.IsOpen)
            {
                radSideDrawer.IsOpen = false;

                return true;
            }

            return base.OnBackButtonPressed();
        }

        // When user tap add new button
        public async Task AddNewFile(FileItem fileItem)
        {
            // creating info for device
            IDevice device = DependencyService.Get<IDevice>(DependencyFetchTarget.GlobalInstance);

            // Mark last used information
            await ViewModel.MarkLastUsed(CrossDeviceInfo.Current.Id, CrossDeviceInfo.Current.Model, CrossDeviceInfo.Current.Version, device.PackageName);

            // Create contentstack to show file process
            var element = CreateNewItem(fileItem);

            // define holder for uploaded files ids
            var lsUploadedFiles = new List<string>();

            // Start uploading proccess
            // and merge after completed
            await UploadFile(element, fileItem, 0, lsUploadedFiles, async (List<string> lsFiles) =>
            {
                // The merge delegate is only stored here; ProcessFile calls it after the last
                // input uploads, passing the ids in upload order.
                return await ViewModel.MergeFile(lsFiles);
            });
        }

        protected void FileItems_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection removes the highlight and lets the same row raise a tap
            // again.
            if (sender is ListView lv)
            {
                lv.SelectedItem = null;
            }

            // open file when clicked
            var fileItem = e.Item as FileItem;

            var fileService = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance);
            // The second argument is true here but false in OpenOption_OnClicked, so a row tap and
            // the drawer's Open option differ only in that flag.
            fileService.OpenFile(fileItem?.Output.FilePath, true);
        }

        /// <summary>
        /// The tapped icon's Tag holds an item id, which is matched against ViewModel.Items to
        /// choose the item that all drawer options then act on.
        /// </summary>
        private void PopupInfo_OnTapped(object sender, EventArgs e)
        {
            // get id from tag
            var id = ((IconView)sender).Tag;

            // get fileItem from viewmodel
            var fileItem = ViewModel.Items.FirstOrDefault(p => p.Id == id);

            // set current file using fileItem
            ViewModel.SetCurrentItem(fileItem);

            // The drawer height is the measured detail stack plus a fixed 121 units (1 + 80 + 40);
            // for example a 300-unit detail stack gives a 421-unit drawer.
            if (radSideDrawer != null)
            {
                // set drawer length
                radSideDrawer.DrawerLength = stackDetail.Height + 1 + 80 + 40;

                // show drawer
                radSideDrawer.IsOpen = true;
            }

            // hide/view drop down button
            var optionView = ViewModel.CurrentItem.FileStatus == FileStatus.Done ? true : false;

            // Open, Share and Rename are shown only for items whose status is Done, while Delete
            // stays visible for every status.
            optOpen.IsVisible = optionView;
            optShare.IsVisible = optionView;
            optRename.IsVisible = optionView;

            optDelete.IsVisible = true;
        }

        /// <summary>
        /// Acts on the CurrentItem set by the most recent info tap.
        /// </summary>
        private void OpenOption_OnClicked(object sender, EventArgs e)
        {
            // hide drawer
            radSideDrawer.IsOpen = false;

            var fileService = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance);
            fileService.OpenFile(ViewModel.CurrentItem?.Output.FilePath, false);
        }

        /// <summary>
        /// Sends the current item's output file and closes the drawer first, like the other
        /// options.
        /// </summary>
        private void ShareOption_OnClicked(object sender, EventArgs e)
        {
            // hide drawer
            radSideDrawer.IsOpen = false;

            var fileService = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance);
            fileService.SendFile(ViewModel.CurrentItem?.Output.FilePath, false);
        }

        private async void RenameOption_OnClicked(object sender, EventArgs e)
        {
            // hide drawer
            radSideDrawer.IsOpen = false;

            // The rename popup gets the current item and shares this page's view model, so edits
            // made there go through the same view model.
            await PopupNavigation.Instance.PushAsync(new RenamePage(ViewModel.CurrentItem)
            {
                BindingContext = ViewModel
            });
        }

        private async void DeleteOption_OnClicked(object sender, EventArgs e)
        {
            // hide drawer
            radSideDrawer.IsOpen = false;

            // get list
            var items = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FileItem>>(Helper.Settings.Items);

            // remove item from current list
            for (var i = items.Count - 1; i >= 0; i--)
            {
                // The list is scanned from the end and stops at the first match, so only one entry
                // with this id is removed even if there are duplicates.
                if (items[i].Id == ViewModel.CurrentItem.Id)
                {
                    items.RemoveAt(i);
                    break;
                }
            }

            // save list
            Helper.Settings.Items = Newtonsoft.Json.JsonConvert.SerializeObject(items);


            // check if file exists and remove from saved directory also
            var workingFolder = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance).RootFolder;
            // The stored entry is removed before the file check, so the library forgets the item
            // even when its output file no longer exists in the root folder.
            if (await workingFolder.CheckExistsAsync(ViewModel.CurrentItem.Output.FileName) ==
                   ExistenceCheckResult.FileExists)
            {
                var convertedFile = await workingFolder.GetFileAsync(ViewModel.CurrentItem.Output.FileName);
                await convertedFile.DeleteAsync();
            }

            // The visible list is rebuilt from the stored JSON after both changes.
            ViewModel.LoadItemsCommand.Execute(null);
        }

        private async void PurchasePage_OnClicked(object sender, EventArgs e)
        {
            // The purchase popup shares this page's view model as its binding context.
            await PopupNavigation.Instance.PushAsync(new PopupPurchasePage(false, 0)
            {
                BindingContext = ViewModel
            });
        }

        private async void ClearMenuItem_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Choosing "No" returns before any file or setting is touched.
                var deleteConfirm = await DisplayAlert("Clear all", "Are you sure you want to delete all converted files?", "Yes", "No");
                if (!deleteConfirm)
                {
                    return;
                }

                // get list
                var files = await DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance).RootFolder.GetFilesAsync();

                // delete each file
                foreach (var file in files)
                {
                    // Every file in the root folder is deleted, not only the ones the library
                    // lists. If a deletion throws, the stored list is left unchanged and the catch
                    // reloads from it.
                    await file.DeleteAsync();
                }

                // save list
                Helper.Settings.Items = Newtonsoft.Json.JsonConvert.SerializeObject(new List<FileItem>());

                ViewModel.LoadItemsCommand.Execute(null);
            }
            catch (Exception )
            {
                "Something went wrong. Please try again".ToToast();
                // The reload also runs after a failure, so the view shows what remains in storage.
                ViewModel.LoadItemsCommand.Execute(null);
            }
        }
        private void RateUs_OnClicked(object sender, EventArgs e)
        {
            var url = string.Empty;

            // The store address comes from Constants and depends on the runtime platform.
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

        #region [Functions]

        /// <summary>
        /// Builds the card that the pipeline methods index into by position: child 0 is the header,
        /// child 1 the progress bar and child 2 the error panel with Start Over and Remove. It is
        /// inserted at index 0, so the newest card sits at the top.
        /// </summary>
        private StackLayout CreateNewItem(FileItem fileItem)
        {
            // create stacklayout
            var containerMain = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(0,0,0,10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,

                Children =
                {
                    // Merging header
                    new Label
                    {
                        // The header counts the inputs. The bar below starts at zero with MaxValue
                        // set to the sum of the input sizes, so upload progress is measured in
                        // bytes across all inputs; for example, inputs of 200 and 300 give a
                        // maximum of 500.
                        FontAttributes = FontAttributes.Bold,
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = string.Format("Merging {0} files", fileItem.Input.Length)
                    },

                    // Add progress bar
                    new ExtendedProgressBar
                    {
                        Title = "Uploading...",
                        ThemeColor = ColorEx.Primary,
                        MaxValue = fileItem.Input.Sum(p => p.FileSize),
                        CurrentValue = 0,
                        Indeterminate = false
                    }
                }
            };

            // Clear Footer
            var btnStartOver = new ButtonEx
            {
                Text = "Start Over",
                Style = Application.Current.Resources["ButtonSecondaryStyle"] as Style
            };
            // Start Over removes this card and calls AddNewFile again with the same FileItem. That
            // builds a new card, marks last use again and restarts at index 0 with an empty id
            // list; UploadFile rewinds each stream, so the inputs are read again from the start.
            btnStartOver.Clicked += async (sender, args) =>
            {
                // remove current item
                containerNewItem.Children.Remove(containerMain);

                // Start a new process again after clear
                await AddNewFile(fileItem);
            };

            // Remove Footer
            var btnRemove = new ButtonEx
            {
                Text = "Remove",
                Style = Application.Current.Resources["ButtonSecondaryStyle"] as Style
            };
            // Remove only drops the card from the screen; nothing is written to the stored list.
            btnRemove.Clicked += (sender, args) =>
            {
                containerNewItem.Children.Remove(containerMain);
            };

            // create information when failed
            var infoMainLayout = new StackLayout
            {
                Spacing = 10,
                Padding = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,

                Children =
                {
                    new CachedImage
                    {
                        // ShowResult spins this image on failure and reads it as child 0 of the
                        // error panel.
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        DownsampleToViewSize = true,
                        Source = "ic_error_outline",
                        WidthRequest = 150,
                        HeightRequest = 150,
                        FadeAnimationEnabled = true
                    },

                    new Label
                    {
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = "Something went wrong. Please try again"
                    },

                    // Footer
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0),
                        Padding = new Thickness(0),
                        Spacing = 0,

                        Children = {
                            btnStartOver,
                            btnRemove
                        }
                    }
                }
            };

            // Add info holder to main container
            containerMain.Children.Add(infoMainLayout);

            // Add new created container to new item container
            containerNewItem.Children.Insert(0, containerMain);

            // The error panel starts visible; each pipeline stage hides child 2 when it begins.
            return containerMain;
        }

        /// <summary>
        /// Uploads the input at index. The completion handler either calls this method again with
        /// index + 1 or, after the last input, hands the collected ids to ProcessFile. Each call
        /// gets a new web client, so handlers attached for an earlier input do not fire for later
        /// ones.
        /// </summary>
        private async Task UploadFile(StackLayout element, FileItem fileItem, int index, List<string> lsUploadedFiles, Func<List<string>, Task<string>> fnFileProcess)
        {
            try
            {
                // hide info when process again
                fileItem.FileStatus = FileStatus.Uploading;
                // Hiding the panel clears the error left by a previous failed attempt when the
                // process starts again.
                element.Children[2].IsVisible = false;

                // upload progress bar instance
                var uploadProgressBar = ((ExtendedProgressBar)element.Children[1]);
                uploadProgressBar.Title = "Uploading ...";
                uploadProgressBar.Indeterminate = false;

                var wcex = DependencyService.Get<IWebClientEx>(DependencyFetchTarget.NewInstance);
                wcex.UploadProgressChanged += (object sender, ProgressChangedEventArgs args) =>
                {
                    // Percentages above 100 are clamped, so the bar cannot pass this input's
                    // share.
                    var progress = Math.Min(args.ProgressPercentage, 100);

                    // Progress is cumulative: this input's fraction plus the full sizes of all
                    // earlier inputs. With inputs of 200 and 300 and index 1 at 50%, that is 300 *
                    // 50 / 100 + 200 = 350 of 500.
                    var current = fileItem.Input[index].FileSize * progress / 100;
                    for (var i = 0; i < index; i++)
                    {
                        current += fileItem.Input[i].FileSize;
                    }

                    uploadProgressBar.CurrentValue = current;
                };
                wcex.UploadFileCompleted += async (object sender, ProgressCompletedEventArgs args) =>
                {
                    // On the last input the bar is filled regardless of the result. A missing or
                    // empty id in UserState then marks the upload as failed instead of moving on
                    // to processing.
                    if (index == fileItem.Input.Length - 1)
                    {
                        uploadProgressBar.Title = "Upload completed";
                        uploadProgressBar.CurrentValue = uploadProgressBar.MaxValue;

                        // call file process after upload
                        var fileId = args.UserState?.ToString();
                        if (string.IsNullOrEmpty(fileId))
                        {
                            fileItem.FileStatus = FileStatus.UploadFailed;
                            await ShowResult(element, fileItem);
                        }
                        else
                        {
                            fileItem.FileStatus = FileStatus.UploadCompleted;
                            lsUploadedFiles.Add(fileId);

                            // The last id is appended before ProcessFile runs, so the merge
                            // delegate receives one id per input.
                            await ProcessFile(element, fileItem, lsUploadedFiles, fnFileProcess);
                        }
                    }
                    else
                    {
                        // For an earlier input, a missing id ends the chain, so no later input is
                        // uploaded.
                        var fileId = args.UserState?.ToString();
                        if (string.IsNullOrEmpty(fileId))
                        {
                            fileItem.FileStatus = FileStatus.UploadFailed;
                            await ShowResult(element, fileItem);
                            return;
                        }
                        else
                        {
                            lsUploadedFiles.Add(fileId);
                        }

                        // hold reference when process continue
                        await UploadFile(element, fileItem, index + 1, lsUploadedFiles, fnFileProcess);
                    }
                };

                // get device information with platform, model, version
                var device = DependencyService.Get<IDevice>(DependencyFetchTarget.GlobalInstance);
                // The query sends the device platform, id, model, OS version, package name,
                // version code and the pro flag with each upload.
                var uploadUri = string.Format("http://www.converter-service.example/Micro/UploadFile?platform={0}&deviceId={1}&model={2}&version={3}&appName={4}&appVersion={5}&isPurchased={6}",
                     CrossDeviceInfo.Current.Platform,
                     CrossDeviceInfo.Current.Id,
                     CrossDeviceInfo.Current.Model,
                     CrossDeviceInfo.Current.Version,
                     device.PackageName,
                     device.VersionCode,
                     Helper.Settings.IsProVersion);

                // upload from the start of the file, also when process again
                fileItem.Input[index].Stream.Position = 0;
                // Only one stream is sent per call; the completion event, not this await, starts
                // the next step.
                await wcex.UploadFile(new Stream[] { fileItem.Input[index].Stream }, uploadUri);

            }
            catch (Exception )
            {
                // Exceptions thrown while the upload is set up or started mark the item as
                // UploadFailed and show the error panel.
                fileItem.FileStatus = FileStatus.UploadFailed;
                await ShowResult(element, fileItem);
            }
        }
        private async Task ProcessFile(StackLayout element, FileItem fileItem, List<string> lsUploadedFiles, Func<List<string>, Task<string>> fnFileProcess)
        {
            try
            {
                fileItem.FileStatus = FileStatus.Converting;
                element.Children[2].IsVisible = false;

                // process progress bar instance
                var processProgressBar = ((ExtendedProgressBar)element.Children[1]);
                processProgressBar.Title = "Processing ...";
                // The bar is indeterminate because the merge delegate reports no progress.
                processProgressBar.Indeterminate = true;

                // A null or empty name from the delegate counts as a conversion failure, the same
                // as an exception.
                var convertedFileName = await fnFileProcess(lsUploadedFiles);
                if (string.IsNullOrEmpty(convertedFileName))
                {
                    fileItem.FileStatus = FileStatus.ConvertFailed;
                    await ShowResult(element, fileItem);
                    return;
                }

                // set converted file name
                fileItem.FileStatus = FileStatus.ConvertCompleted;
                // The returned name is kept in RawResult and is also the name used in the download
                // request.
                fileItem.RawResult = convertedFileName;

                // start download file
                await DownloadFile(element, fileItem, convertedFileName);
            }
            catch (Exception )
            {
                fileItem.FileStatus = FileStatus.ConvertFailed;
                await ShowResult(element, fileItem);
            }
        }
        private async Task DownloadFile(StackLayout element, FileItem fileItem, string convertedFileName)
        {
            try
            {
                fileItem.FileStatus = FileStatus.Downloading;
                element.Children[2].IsVisible = false;

                // download progress bar instance
                var progressBar = ((ExtendedProgressBar)element.Children[1]);
                progressBar.Title = "Downloading ...";
                progressBar.Indeterminate = false;
                progressBar.CurrentValue = 0;

                var wcex = DependencyService.Get<IWebClientEx>(DependencyFetchTarget.NewInstance);
                wcex.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs args) =>
                {
                    // The download replaces MaxValue with the server's total length, so the bar
                    // switches from summed input size to download size. CurrentValue follows the
                    // length of the data array in each event.
                    progressBar.MaxValue = args.TotalLength;
                    progressBar.CurrentValue = args.DataArray.Length;
                };
                wcex.DownloadFileCompleted += async (object sender, DownloadProgressCompletedEventArgs args) =>
                {
                    // show progress completion
                    progressBar.Title = "Download completed";
                    // The bar is filled before the data is checked, so it also looks complete on
                    // the empty-data failure path.
                    progressBar.CurrentValue = progressBar.MaxValue;

                    // create file when success
                    if (args.DataArray.Length > 0)
                    {
                        // get working folder
                        var workingFolder = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance).RootFolder;

                        // check if the fileitem has already stored, in a file that no library item holds
                        var isExisting = !string.IsNullOrEmpty(fileItem.Output.FileName) &&
                                         !string.IsNullOrEmpty(fileItem.Output.FilePath) &&
                                         JsonConvert.DeserializeObject<List<FileItem>>(Helper.Settings.Items).All(p => p.Output.FilePath != fileItem.Output.FilePath) &&
                                         await workingFolder.CheckExistsAsync(fileItem.Output.FileName) ==
                                                  ExistenceCheckResult.FileExists;

                        // overwrite data into current existing item
                        if (isExisting)
                        {
                            // This branch runs only when the item already has an output name and
                            // path, no stored library item uses that path, and the file exists; it
                            // then writes over that file in place.
                            using (var stream = await (await workingFolder.GetFileAsync(fileItem.Output.FileName)).OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                            {
                                stream.Write(args.DataArray, 0, args.DataArray.Length);
                                // Truncating after the write removes leftover bytes when the new
                                // data is shorter; for example, a 1000-byte old file rewritten
                                // with 600 bytes ends at 600.
                                stream.SetLength(args.DataArray.Length);
                            }

                            // Name and path stay as they were; only status and size change.
                            fileItem.FileStatus = FileStatus.Done;
                            fileItem.Output.FileSize = args.DataArray.Length;
                        }
                        else
                        {
                            // file name
                            var converFileName = Path.GetFileNameWithoutExtension(fileItem.Input.First().FileName) + fileItem.Output.Extension;

                            // create with new file name
                            var convertFile = await workingFolder.CreateFileAsync(converFileName, CreationCollisionOption.GenerateUniqueName);

                            // write file
                            using (var stream = await convertFile.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                            {
                                // The new file is named after the first input without its
                                // extension plus Output.Extension, and GenerateUniqueName keeps it
                                // from overwriting an existing file.
                                stream.Write(args.DataArray, 0, args.DataArray.Length);
                            }

                            // save file name and file path
                            fileItem.FileStatus = FileStatus.Done;
                            // Name, path and extension are read back from the created file because
                            // unique-name generation may have changed the requested name.
                            fileItem.Output.FileName = convertFile.Name;
                            fileItem.Output.FilePath = convertFile.Path;
                            fileItem.Output.Extension = Path.GetExtension(convertFile.Path);
                            fileItem.Output.FileSize = args.DataArray.Length;
                        }

                        // With status Done, ShowResult saves the item to the library and removes
                        // the card.
                        await ShowResult(element, fileItem);

                        // The interstitial appears only after a successful download and only for
                        // users without the pro version.
                        if (!Helper.Settings.IsProVersion)
                        {
                            var inter = DependencyService.Get<IAdMobInterstitial>(DependencyFetchTarget.GlobalInstance);
                            inter.Show();
                        }
                    }
                    else
                    {
                        // An empty data array counts as a download failure.
                        fileItem.FileStatus = FileStatus.DownloadFailed;
                        await ShowResult(element, fileItem);
                    }
                };

                // download converted file from url
                var downloadUri = string.Format("http://www.converter-service.example/Micro/DownloadFile?fileName={0}",
                    convertedFileName);

                // The completion event does the saving and showing of the result, not this await.
                await wcex.DownloadFile(downloadUri);
            }
            catch (Exception )
            {
                fileItem.FileStatus = FileStatus.DownloadFailed;
                await ShowResult(element, fileItem);
            }
        }
        /// <summary>
        /// A failed status hides the bar, shows and animates the error panel, and leaves the card
        /// in place for Start Over or Remove. Done saves the item. Other statuses only trigger the
        /// final layout call.
        /// </summary>
        private async Task ShowResult(StackLayout element, FileItem fileItem)
        {
            // show informion when failed
            if (fileItem.FileStatus == FileStatus.UploadFailed || fileItem.FileStatus == FileStatus.ConvertFailed || fileItem.FileStatus == FileStatus.DownloadFailed)
            {
                // Children 1 and 2 are the progress bar and error panel created by CreateNewItem.
                element.Children[1].IsVisible = false;
                var resultInfoLayout = (StackLayout)element.Children[2];
                var resultImage = (CachedImage)resultInfoLayout.Children[0];
                resultInfoLayout.IsVisible = true;

                // The icon rotates to 360 degrees over 3000 ms before the layout is refreshed.
                await resultImage.RotateTo(360, 3000, Easing.BounceIn);

                // Layout is forced here and again after the branches so the page returns to its
                // original position after the panel appears.
                stackContent.Layout(new Rectangle(0, 0, Width, Height));
            }
            else if (fileItem.FileStatus == FileStatus.Done)
            {
                // move to library
                var items = JsonConvert.DeserializeObject<List<FileItem>>(Helper.Settings.Items);

                // save when not exist
                if (items.All(p => p.Id != fileItem.Id))
                {
                    // The item goes to the front of the stored list only if its id is not already
                    // present, and the card is removed only in that case; a duplicate id leaves
                    // the card on screen.
                    items.Insert(0, fileItem);
                    Helper.Settings.Items = JsonConvert.SerializeObject(items);

                    // remove this file item
                    containerNewItem.Children.Remove(element);
                }

                // Reloading makes the saved item appear in the library list.
                ViewModel.LoadItemsCommand.Execute(null);
            }

            // call layout one more time to force view returning to original position
            stackContent.Layout(new Rectangle(0, 0, Width, Height));
        }
        #endregion
    }
}
