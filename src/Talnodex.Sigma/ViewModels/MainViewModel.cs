/*
 * Keeps a list of file items read from the JSON string in Settings.Items, a currently selected
 * item, and a collection of files queued for merging. LoadItemsCommand runs
 * ExecuteLoadItemsCommand, which deserializes that string and swaps the whole list in one step.
 * Changes to MergeItems raise a change notice for IsMergeEmpty. The async methods pass their
 * arguments unchanged to _microService and return its results.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FormsToolkit;
using MvvmHelpers;
using PCLStorage;
using Talnodex.Sigma.Services;
using Plugin.DeviceInfo;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Models;

namespace Talnodex.Sigma.ViewModels {
    public class MainViewModel : BaseNavigationViewModel {
        private FileItem _currentItem;

        /// <summary>
        /// IsMergeEmpty has no setter, so the constructor hooks MergeItems.CollectionChanged to
        /// raise its notice on every add, remove or clear; without this, bindings to IsMergeEmpty
        /// would keep their first value.
        /// </summary>
        public MainViewModel () {
            LoadItemsCommand = new Command (ExecuteLoadItemsCommand);
            MergeItems.CollectionChanged += (sender, e) => OnPropertyChanged (nameof (IsMergeEmpty));
        }

        /// <summary>
        /// Nothing in this class reads or sets these two flags.
        /// </summary>
        public bool IsLibraryInitialized { get; set; }

        public bool IsAddNewInitialized { get; set; }

        /// <summary>
        /// Get-only, so the same instance stays bound; its contents are replaced through
        /// ReplaceRange rather than by assigning a new collection.
        /// </summary>
        public ObservableRangeCollection<FileItem> Items { get; } = new ObservableRangeCollection<FileItem> ();

        public Command LoadItemsCommand { get; }

        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when it differs from the
        /// current one.
        /// </summary>
        public FileItem CurrentItem {
            get { return _currentItem; }
            set { SetProperty (ref _currentItem, value); }
        }

        public ObservableRangeCollection<FileInfo> MergeItems { get; } = new ObservableRangeCollection<FileInfo> ();

        /// <summary>
        /// Computed on each read; for example, after two files are added and both removed, Count is
        /// 0 and this returns true.
        /// </summary>
        public bool IsMergeEmpty => MergeItems.Count == 0;

        /// <summary>
        /// IsBusy brackets the synchronous deserialize-and-replace, and ReplaceRange swaps all
        /// items with a single collection-change notice instead of one notice per item.
        /// </summary>
        private void ExecuteLoadItemsCommand () {
            IsBusy = true;
            Items.ReplaceRange (JsonConvert.DeserializeObject<List<FileItem>> (Settings.Items));
            IsBusy = false;
        }

        public void SetCurrentItem (FileItem fileItem) {
            CurrentItem = fileItem;
        }

        /// <summary>
        /// Each change to MergeItems fires CollectionChanged, which the constructor turns into an
        /// IsMergeEmpty notice.
        /// </summary>
        public void AddMergeFile (FileInfo fileInfo) {
            MergeItems.Add (fileInfo);
        }

        /// <summary>
        /// Removes the first equal entry; if none matches, the collection stays unchanged.
        /// </summary>
        public void RemoveMergeFile (FileInfo fileInfo) {
            MergeItems.Remove (fileInfo);
        }

        public void ClearMergeFiles () {
            MergeItems.Clear ();
        }

        /// <summary>
        /// The returned string is whatever _microService gives back; this method adds no checks of
        /// its own.
        /// </summary>
        public async Task<string> ConvertFile (string fileName, string outputType) {
            return await _microService.ConvertFile (fileName, outputType);
        }
        public async Task<string> CompressFile (string fileName) {
            return await _microService.CompressFile (fileName);
        }
        /// <summary>
        /// The six options go through in the same order as the parameters, with no defaults or
        /// validation here.
        /// </summary>
        public async Task<CompressResult> CompressFileWithResult (string fileName, bool linkDuplcateStreams, bool removeUnusedObjects, bool removeUnusedStreams, int imageQuality, bool unembedFonts, bool allowReusePageContent) {
            return await _microService.CompressFileWithResult (fileName, linkDuplcateStreams, removeUnusedObjects, removeUnusedStreams, imageQuality, unembedFonts, allowReusePageContent);
        }
        public async Task<string> FlattenFile (string fileName) {
            return await _microService.FlattenFile (fileName);
        }
        /// <summary>
        /// The list is passed in the caller's order without being copied.
        /// </summary>
        public async Task<string> MergeFile (List<string> lsFiles) {
            return await _microService.MergeFile (lsFiles);
        }
        /// <summary>
        /// The pages string is passed through unparsed, so its format is set by _microService.
        /// </summary>
        public async Task<string> FetchPages (string fileName, string pages) {
            return await _microService.FetchPages (fileName, pages);
        }
        public async Task<string> DeletePages (string fileName, string pages) {
            return await _microService.DeletePages (fileName, pages);
        }
        public async Task<string> RotatePages (string fileName, string pages, string degress) {
            return await _microService.RotatePages (fileName, pages, degress);
        }
        public async Task<string> ReorderPages (string fileName, string pages) {
            return await _microService.ReorderPages (fileName, pages);
        }
        public async Task<string> ExtractText (string fileName) {
            return await _microService.ExtractText (fileName);
        }
        public async Task<string> ExtractImage (string fileName) {
            return await _microService.ExtractImage (fileName);
        }
        public async Task<string> EncryptPdf (string fileName, string userPassword, string ownerPassword) {
            return await _microService.EncryptPdf (fileName, userPassword, ownerPassword);
        }
        public async Task<string> DecryptPdf (string fileName, string userPassword, string ownerPassword) {
            return await _microService.DecryptPdf (fileName, userPassword, ownerPassword);
        }
        /// <summary>
        /// Every parameter is optional and defaults to an empty string or false, so callers can
        /// leave out any of them.
        /// </summary>
        public async Task<string> InsertPurchase (string platform = "", string deviceId = "", string model = "", string version = "", string appName = "", string appVersion = "", string item = "", bool status = false) {
            return await _microService.InsertPurchase (platform, deviceId, model, version, appName, appVersion, item, status);
        }
       public async Task<string> GetLastUsed (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.GetLastUsed (deviceId, model, version, appName);
        }
       public async Task<string> MarkLastUsed (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.MarkLastUsed (deviceId, model, version, appName);
        }
       /// <summary>
       /// Unlike the methods above, this one returns a long count from _microService instead of a
       /// string.
       /// </summary>
       public async Task<long> CanProcess (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.CanProcess (deviceId, model, version, appName);
        }
    }
}
