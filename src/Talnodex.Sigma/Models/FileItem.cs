/*
 * Represents one processing job: its input files, the output file, its status, optional
 * credentials and the raw service result. Computed properties prepare it for list display. The
 * icon and text come from the first input until the job is Done or the output has a name, and the
 * detail line turns the status into a message. The detail and option-icon colors are red for every
 * status except Done.
 */
using System.Linq;
using Talnodex.Sigma.Interfaces;
using PCLStorage;
using Xamarin.Forms;

namespace Talnodex.Sigma.Models
{
    public class FileItem : BaseDataObject
    {
        public FileInfo[] Input { get; set; }

        public FileInfo Output { get; set; }

        public FileStatus FileStatus { get; set; }

        public Credential Credential { get; set; }

        public object RawResult { get; set; }

        public string DisplayIcon
        {
            get
            {
                // For any status except Done, Input must hold at least one file, because First
                // throws on an empty array. For Done, Output must be set.
                return FileStatus != FileStatus.Done ? Input.First().Icon : Output.Icon;
            }
        }

        public string DisplayText
        {
            get
            {
                // Output must be non-null here. An output without a file name falls back to the
                // first input's name.
                return string.IsNullOrEmpty(Output.FileName) ? Input.First().FileName : Output.FileName;
            }
        }

        /// <summary>
        /// Computed on every read, so a Done item checks storage each time a binding reads it.
        /// </summary>
        public string DisplayDetail { get { return GetDisplayDetail(); } }

        public Color DisplayDetailColor => FileStatus != FileStatus.Done ? Color.Red : Color.Default;

        public Color DisplayOptionIconColor => FileStatus != FileStatus.Done ? Color.Red : Color.LightSlateGray;

        private string GetDisplayDetail()
        {
            switch (FileStatus)
            {
                case FileStatus.Uploading:
                    return "File is uploading ...";
                case FileStatus.UploadFailed:
                    return "Upload failed";
                case FileStatus.UploadCompleted:
                    return "Upload completed";
                case FileStatus.Downloading:
                    return "File is downloading ...";
                case FileStatus.DownloadFailed:
                    return "Download failed";
                case FileStatus.DownloadCompleted:
                    return "Download completed";
                case FileStatus.Converting:
                    return "File is processing ...";
                case FileStatus.ConvertFailed:
                    return "Process failed";
                case FileStatus.ConvertCompleted:
                    return "Process completed";
                case FileStatus.Done:
                    // Waits synchronously with .Result on the root folder's existence check of
                    // Output.FilePath.
                    var exists = DependencyService.Get<IFileService>().RootFolder.CheckExistsAsync(Output.FilePath).Result;
                    // An existing file shows its UTC creation date as year, full month name and
                    // two-digit day, then a bullet and the display size. A missing file shows
                    // "File not found".
                    return exists == ExistenceCheckResult.FileExists ? $"{CreatedAt:yyyy MMMM dd}  •  {Output.DisplayFileSize}" : "File not found";
                default:
                    // Init, the only status not listed above, shows "Process canceled".
                    return "Process canceled";
            }
        }
    }
}
