/*
 * Holds app-wide constants: the title, author, a delay value, format templates for remote service
 * endpoints, store links and string keys. The URL templates use numbered placeholders that
 * string.Format fills in order, so each caller must pass its arguments in exactly that order.
 * AndroidUrl is the one value computed at read time, because it asks Xamarin.Forms
 * DependencyService for the device package name.
 */
using Xamarin.Forms;

namespace Talnodex.Sigma
{
	public class Constants
	{
		public const string AppTitle = "Merge PDF";
		public const string Author = "Talnodex";

		public const int DelayTime = 4;

		public class ServiceUrl
		{
			/// <summary>
			/// string.Format fills placeholders {0} to {6} in order, so isPurchased takes the
			/// seventh argument, and passing fewer than seven arguments throws FormatException.
			/// </summary>
			public const string UploadFileUrl = "http://www.pdfworks.example/Micro/UploadFile?platform={0}&deviceId={1}&model={2}&version={3}&appName={4}&appVersion={5}&isPurchased={6}";

			public const string ConvertFileUrl = "http://www.pdfworks.example/Micro/ConvertFile?fileName={0}&outputType={1}";

			public const string DownloadFileUrl = "http://www.pdfworks.example/Micro/DownloadFile?fileName={0}";

			public const string CompressFileUrl = "http://www.pdfworks.example/Micro/CompressPdf?fileName={0}";
			/// <summary>
			/// Needs seven arguments: the file name, then six compression settings in the order
			/// their query names appear.
			/// </summary>
			public const string CompressFileWithResultUrl = "http://www.pdfworks.example/Micro/CompressPdfWithResult?fileName={0}&linkDuplcateStreams={1}&removeUnusedObjects={2}&removeUnusedStreams={3}&imageQuality={4}&unembedFonts={5}&allowReusePageContent={6}";
			public const string FlattenFileUrl = "http://www.pdfworks.example/Micro/FlattenPdf?fileName={0}";

			/// <summary>
			/// A single placeholder carries every file, so the caller must join all file names into
			/// one value before formatting.
			/// </summary>
			public const string MergeFileUrl = "http://www.pdfworks.example/Micro/MergePdf?files={0}";

			public const string FetchPageUrl = "http://www.pdfworks.example/Micro/FetchPages?fileName={0}&pages={1}";

			public const string DeletePageUrl = "http://www.pdfworks.example/Micro/DeletePages?fileName={0}&pages={1}";

			/// <summary>
			/// Needs three arguments: the file name, the pages, then the rotation in degrees.
			/// </summary>
			public const string RotatePageUrl = "http://www.pdfworks.example/Micro/RotatePages?fileName={0}&pages={1}&degress={2}";

			public const string ReorderPageUrl = "http://www.pdfworks.example/Micro/ReorderPages?fileName={0}&pages={1}";

			public const string ExtractTextUrl = "http://www.pdfworks.example/Micro/ExtractText?fileName={0}";
			public const string ExtractImageUrl = "http://www.pdfworks.example/Micro/ExtractImage?fileName={0}";

			public const string EncryptPdfUrl = "http://www.pdfworks.example/Micro/EncryptPdf?fileName={0}&userPassword={1}&ownerPassword={2}";

			public const string DecryptPdfUrl = "http://www.pdfworks.example/Micro/DecryptPdf?fileName={0}&userPassword={1}&ownerPassword={2}";

            public const string InsertPurchaseUrl = "http://www.pdfworks.example/Micro/InsertPurchase?platform={0}&deviceId={1}&model={2}&version={3}&appName={4}&appVersion={5}&item={6}&status={7}";

            /// <summary>
            /// These three templates take the same four placeholders in the same order, so one
            /// argument list fits all of them.
            /// </summary>
            public const string GetLastUsed = "http://www.pdfworks.example/Micro/GetLastUsed?deviceId={0}&model={1}&version={2}&appName={3}";
            public const string MarkLastUsed = "http://www.pdfworks.example/Micro/MarkLastUsed?deviceId={0}&model={1}&version={2}&appName={3}";
            public const string CanProcess = "http://www.pdfworks.example/Micro/CanProcess?deviceId={0}&model={1}&version={2}&appName={3}";
		}

		public class AppInfo
		{
			public static string AndroidUrl
			{
				get
				{ 
					// Looks up IDevice on every read, so an IDevice implementation must be
					// registered before this property is used.
					return string.Format("https://play.google.com/store/apps/details?id={0}", DependencyService.Get<Interfaces.IDevice>().PackageName);
				}
			}

			public static string iOSUrl
			{
				// Both iOS getters return empty strings, so only the Android getters produce store
				// links.
				get { return string.Empty; }
			}

			public static string AndroidPublisherUrl
			{
				get { return "https://play.google.com/store/apps/developer?id=Talnodex"; }
			}

			public static string iOSPublisherUrl
			{
				get { return ""; }
			}
		}
			 
		public class ObjectKeys
		{
			/// <summary>
			/// Each key's value equals its constant name, so any code that stores and reads data
			/// under a key must use the same constant to match.
			/// </summary>
			public const string Fetch_SelectedPages = "Fetch_SelectedPages";

			public const string Delete_SelectedPages = "Delete_SelectedPages";

			public const string Rotate_SelectedPages = "Rotate_SelectedPages";
			public const string Rotate_SelectedDegrees = "Rotate_SelectedDegrees";

            public const string Reorder_SelectedPages = "Reorder_SelectedPages";
		}

        public class MessageKeys
		{
            /// <summary>
            /// Message key that identifies the pro-version purchase.
            /// </summary>
            public const string ProVersionPurchased = "ProVersionPurchased";
		}
	}
}
