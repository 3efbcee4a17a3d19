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

namespace Talnodex.Sigma.ViewModels {
    public class AlphaViewModel : BaseNavigationViewModel {
        public async Task<string> ConvertFile (string fileName, string outputType) {
            return await _microService.ConvertFile (fileName, outputType);
        }
        public async Task<string> CompressFile (string fileName) {
            return await _microService.CompressFile (fileName);
        }
        public async Task<CompressResult> CompressFileWithResult (string fileName, bool linkDuplcateStreams, bool removeUnusedObjects, bool removeUnusedStreams, int imageQuality, bool unembedFonts, bool allowReusePageContent) {
            return await _microService.CompressFileWithResult (fileName, linkDuplcateStreams, removeUnusedObjects, removeUnusedStreams, imageQuality, unembedFonts, allowReusePageContent);
        }
        public async Task<string> FlattenFile (string fileName) {
            return await _microService.FlattenFile (fileName);
        }
        public async Task<string> MergeFile (List<string> lsFiles) {
            return await _microService.MergeFile (lsFiles);
        }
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
        public async Task<string> InsertPurchase (string platform = "", string deviceId = "", string model = "", string version = "", string appName = "", string appVersion = "", string item = "", bool status = false) {
            return await _microService.InsertPurchase (platform, deviceId, model, version, appName, appVersion, item, status);
        }
       public async Task<string> GetLastUsed (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.GetLastUsed (deviceId, model, version, appName);
        }
       public async Task<string> MarkLastUsed (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.MarkLastUsed (deviceId, model, version, appName);
        }
       public async Task<long> CanProcess (string deviceId = "", string model = "", string version = "", string appName = "") {
            return await _microService.CanProcess (deviceId, model, version, appName);
        }
    }
}
