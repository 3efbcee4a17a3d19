/*
 * Platform web client contract. It uploads files given as strings or streams, downloads from an
 * address, and reports progress and completion through its delegate-typed events.
 */
using System.IO;
using System.Threading.Tasks;

namespace Talnodex.Sigma.Interfaces
{
	public interface IWebClientEx
	{
		event UploadProgressChanged UploadProgressChanged;

		event UploadFileCompleted UploadFileCompleted;

		event DownloadProgressChanged DownloadProgressChanged;

		event DownloadFileCompleted DownloadFileCompleted;

        Task UploadFile(string[] fileData, string address);

        Task UploadFile(Stream[] lsFileStreams, string address);

		Task DownloadFile(string address);
	}
}
