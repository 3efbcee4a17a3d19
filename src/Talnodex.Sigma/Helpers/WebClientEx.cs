/*
 * Declares delegate types in the global namespace for upload and download progress and completion
 * events; IWebClientEx uses them for its events.
 */
using System.Net;
using System.Net.Http;
using Talnodex.Sigma.Interfaces;

public delegate void DownloadFileCompleted(object sender, DownloadProgressCompletedEventArgs e);

public delegate void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e);

public delegate void UploadFileCompleted(object sender, ProgressCompletedEventArgs e);

public delegate void UploadProgressChanged(object sender, ProgressChangedEventArgs e);
