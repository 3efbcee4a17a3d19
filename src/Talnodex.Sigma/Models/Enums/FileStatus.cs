/*
 * Lifecycle states of a processed file: the upload, conversion and download phases each have
 * in-progress, failed and completed values.
 */
namespace Talnodex.Sigma.Models
{
    public enum FileStatus
    {
        Init,
        Done,
        Uploading,
        UploadFailed,
        UploadCompleted,
        Converting,
        ConvertFailed,
        ConvertCompleted,
        Downloading,
        DownloadFailed,
        DownloadCompleted
    }
}
