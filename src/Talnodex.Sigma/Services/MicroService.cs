/*
 * Client for a remote PDF-processing web service. Each operation picks a URL template from
 * Constants.ServiceUrl and passes its arguments to the shared Get helper. Get fills the template,
 * sends a GET request and deserializes the JSON answer, which is a string for all but two calls.
 * Failures never throw to callers: they yield null for string and CompressResult results, and 0
 * for CanProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Talnodex.Sigma.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talnodex.Sigma.Services
{
	public interface IMicroService
	{
        Task<string> ConvertFile(string fileName, string outputType);

        Task<string> CompressFile(string fileName);

        Task<CompressResult> CompressFileWithResult(string fileName, bool linkDuplcateStreams, bool removeUnusedObjects, bool removeUnusedStreams, int imageQuality, bool unembedFonts, bool allowReusePageContent);

        Task<string> FlattenFile(string fileName);

        Task<string> MergeFile(List<string> lsFiles);

        Task<string> FetchPages(string fileName, string pages);

        Task<string> DeletePages(string fileName, string pages);

        Task<string> RotatePages(string fileName, string pages, string degress);

        Task<string> ReorderPages(string fileName, string pages);

        Task<string> ExtractText(string fileName);

        Task<string> ExtractImage(string fileName);

        Task<string> EncryptPdf(string fileName, string userPassword, string ownerPassword);

        Task<string> DecryptPdf(string fileName, string userPassword, string ownerPassword);

        Task<string> InsertPurchase(string platform = "", string deviceId = "", string model = "", string version = "", string appName = "", string appVersion = "", string item = "", bool status = false);

        Task<string> GetLastUsed(string deviceId = "", string model = "", string version = "", string appName = "");

        Task<string> MarkLastUsed(string deviceId = "", string model = "", string version = "", string appName = "");

        Task<long> CanProcess(string deviceId = "", string model = "", string version = "", string appName = "");
	}

	public class CompressResult
	{
	}

	public class MicroService : IMicroService
	{
        /// <summary>
        /// One static client is shared by every instance and call. A request may run up to an hour
        /// before it is cancelled, and Get then reports that as a default result.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromHours(1) };

        // GET the service url formatted with the escaped arguments and read its JSON answer; a failed request answers default (empty).
        private static async Task<T> Get<T>(string url, params object[] args)
        {
            try
            {
                // Each argument is turned into text with Convert.ToString and percent-escaped
                // before it fills the {0}, {1} slots of the template. For example, "a b.pdf"
                // becomes "a%20b.pdf", a bool becomes "True" or "False", and null becomes an empty
                // string.
                var response = await Client.GetAsync(string.Format(url, args.Select(p => Uri.EscapeDataString(Convert.ToString(p))).ToArray()));
                // Any status outside the success range returns default without reading the body.
                if (!response.IsSuccessStatusCode)
                    return default(T);

                // The body must be JSON, so a string answer has to arrive quoted, like the JSON
                // text "out.pdf" with its quotes. Unquoted text fails to parse and ends in the
                // catch block.
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception)
            {
                // Network errors, timeouts and parse errors all become default, the same result as
                // an error status.
                return default(T);
            }
        }

        /// <summary>
        /// Each public method only chooses a template and an argument order, and that order must
        /// match the template's placeholder numbers.
        /// </summary>
        public Task<string> ConvertFile(string fileName, string outputType) => Get<string>(Constants.ServiceUrl.ConvertFileUrl, fileName, outputType);

        public Task<string> CompressFile(string fileName) => Get<string>(Constants.ServiceUrl.CompressFileUrl, fileName);

        public Task<CompressResult> CompressFileWithResult(string fileName, bool linkDuplcateStreams, bool removeUnusedObjects, bool removeUnusedStreams, int imageQuality, bool unembedFonts, bool allowReusePageContent)
            => Get<CompressResult>(Constants.ServiceUrl.CompressFileWithResultUrl, fileName, linkDuplcateStreams, removeUnusedObjects, removeUnusedStreams, imageQuality, unembedFonts, allowReusePageContent);

        public Task<string> FlattenFile(string fileName) => Get<string>(Constants.ServiceUrl.FlattenFileUrl, fileName);

        /// <summary>
        /// The names are joined with commas into one argument before escaping, so the commas travel
        /// as %2C.
        /// </summary>
        public Task<string> MergeFile(List<string> lsFiles) => Get<string>(Constants.ServiceUrl.MergeFileUrl, string.Join(",", lsFiles));

        public Task<string> FetchPages(string fileName, string pages) => Get<string>(Constants.ServiceUrl.FetchPageUrl, fileName, pages);

        public Task<string> DeletePages(string fileName, string pages) => Get<string>(Constants.ServiceUrl.DeletePageUrl, fileName, pages);

        /// <summary>
        /// The degrees value is passed through as the text it is given.
        /// </summary>
        public Task<string> RotatePages(string fileName, string pages, string degress) => Get<string>(Constants.ServiceUrl.RotatePageUrl, fileName, pages, degress);

        public Task<string> ReorderPages(string fileName, string pages) => Get<string>(Constants.ServiceUrl.ReorderPageUrl, fileName, pages);

        public Task<string> ExtractText(string fileName) => Get<string>(Constants.ServiceUrl.ExtractTextUrl, fileName);

        public Task<string> ExtractImage(string fileName) => Get<string>(Constants.ServiceUrl.ExtractImageUrl, fileName);

        public Task<string> EncryptPdf(string fileName, string userPassword, string ownerPassword) => Get<string>(Constants.ServiceUrl.EncryptPdfUrl, fileName, userPassword, ownerPassword);

        public Task<string> DecryptPdf(string fileName, string userPassword, string ownerPassword) => Get<string>(Constants.ServiceUrl.DecryptPdfUrl, fileName, userPassword, ownerPassword);

        public Task<string> InsertPurchase(string platform = "", string deviceId = "", string model = "", string version = "", string appName = "", string appVersion = "", string item = "", bool status = false)
            => Get<string>(Constants.ServiceUrl.InsertPurchaseUrl, platform, deviceId, model, version, appName, appVersion, item, status);

        public Task<string> GetLastUsed(string deviceId = "", string model = "", string version = "", string appName = "") => Get<string>(Constants.ServiceUrl.GetLastUsed, deviceId, model, version, appName);

        public Task<string> MarkLastUsed(string deviceId = "", string model = "", string version = "", string appName = "") => Get<string>(Constants.ServiceUrl.MarkLastUsed, deviceId, model, version, appName);

        /// <summary>
        /// The answer is read as a JSON number into a long, and a failed call returns 0.
        /// </summary>
        public Task<long> CanProcess(string deviceId = "", string model = "", string version = "", string appName = "") => Get<long>(Constants.ServiceUrl.CanProcess, deviceId, model, version, appName);
	}
}
