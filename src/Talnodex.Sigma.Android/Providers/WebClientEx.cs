using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Talnodex.Sigma.Interfaces;



namespace Talnodex.Sigma.Droid.Providers
{
    /// <remarks>
    /// https://stackoverflow.com/questions/5284054/upload-files-with-httpwebrequest-multipart-form-data
    /// https://social.msdn.microsoft.com/Forums/en-US/2c2e45eb-8c55-429d-990c-52ae00a9e585/create-system-net-webclient-using-uploadfiletaskasync
    /// https://www.codeproject.com/Articles/860269/File-Download-with-HttpClient
    /// </remarks>
    public class WebClientEx : IWebClientEx
    {
        public event UploadProgressChanged UploadProgressChanged;
        public event UploadFileCompleted UploadFileCompleted;

        public event DownloadProgressChanged DownloadProgressChanged;
        public event DownloadFileCompleted DownloadFileCompleted;

        public async Task UploadFile(string[] lsFiles, string address)
        {

            var boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");

            var request = (HttpWebRequest)HttpWebRequest.Create(address);

            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            request.KeepAlive = true;
            request.AllowWriteStreamBuffering = false;
            request.SendChunked = true;
            request.Timeout = System.Int32.MaxValue;
            MemoryStream memStream = new MemoryStream();

            var boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            var endBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");

            string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";

            for (int i = 0; i < lsFiles.Length; i++)
            {
                memStream.Write(boundarybytes, 0, boundarybytes.Length);
                var formitem = string.Format(formdataTemplate, "uplTheFile", lsFiles[i]);
                var formitembytes = Encoding.UTF8.GetBytes(formitem);
                memStream.Write(formitembytes, 0, formitembytes.Length);

                using (FileStream fileStream = new FileStream(lsFiles[i], FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;

                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memStream.Write(buffer, 0, bytesRead);
                    }
                }
            }

            memStream.Write(endBytes, 0, endBytes.Length);
            request.ContentLength = memStream.Length;

            int segments = Convert.ToInt32((memStream.Length + 4095L) / (4096L));
            memStream.Position = 0;
            byte[] tempBuffer = new byte[4096];
            int segment = 0;

            using (Stream requestStream = await request.GetRequestStreamAsync())
            {
                int bytesRead = 0;
                
                while ((bytesRead = await memStream.ReadAsync(tempBuffer, 0, tempBuffer.Length)) > 0)
                {
                    await requestStream.WriteAsync(tempBuffer, 0, bytesRead);
                    segment++;
                    UploadProgressChanged?.Invoke(this, new ProgressChangedEventArgs { ProgressPercentage = Convert.ToInt32((double)(segment * 100) / segments)});
                }
                    
            }

            using (WebResponse response = await request.GetResponseAsync())
            {
                using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                {
                    var fileId = Newtonsoft.Json.JsonConvert.DeserializeObject(responseReader.ReadToEnd());
                    UploadFileCompleted?.Invoke(this, new ProgressCompletedEventArgs { UserState =  fileId});
                }
            }
        }

        
        public async Task UploadFile(Stream[] lsFileStreams, string address)
        {

            var boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");

            var request = (HttpWebRequest)HttpWebRequest.Create(address);

            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            request.KeepAlive = true;
            request.AllowWriteStreamBuffering = false;
            request.SendChunked = true;
            request.Timeout = System.Int32.MaxValue;
            MemoryStream memStream = new MemoryStream();

            var boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            var endBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");

            string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";

            for (int i = 0; i < lsFileStreams.Length; i++)
            {
                memStream.Write(boundarybytes, 0, boundarybytes.Length);
                var formitem = string.Format(formdataTemplate, "uplTheFile", i);
                var formitembytes = Encoding.UTF8.GetBytes(formitem);
                memStream.Write(formitembytes, 0, formitembytes.Length);

                byte[] buffer = new byte[1024];
                int bytesRead = 0;
                while ((bytesRead = lsFileStreams[i].Read(buffer, 0, buffer.Length)) != 0)
                {
                    memStream.Write(buffer, 0, bytesRead);
                }
            }

            memStream.Write(endBytes, 0, endBytes.Length);
            request.ContentLength = memStream.Length;

            int segments = Convert.ToInt32((memStream.Length + 4095) / (4096));
            memStream.Position = 0;
            byte[] tempBuffer = new byte[4096];
            int segment = 0;

            using (Stream requestStream = await request.GetRequestStreamAsync())
            {
                int bytesRead = 0;

                while ((bytesRead = await memStream.ReadAsync(tempBuffer, 0, tempBuffer.Length)) > 0)
                {
                    await requestStream.WriteAsync(tempBuffer, 0, bytesRead);
                    segment++;
                    UploadProgressChanged?.Invoke(this, new ProgressChangedEventArgs { ProgressPercentage = Convert.ToInt32((double)(segment * 100) / segments) });
                }

            }

            using (WebResponse response = await request.GetResponseAsync())
            {
                using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                {
                    var fileId = Newtonsoft.Json.JsonConvert.DeserializeObject(responseReader.ReadToEnd());
                    UploadFileCompleted?.Invoke(this, new ProgressCompletedEventArgs { UserState = fileId });
                }
            }
        }

        public async Task DownloadFile(string address)
        {
            var cancellationToken = new System.Threading.CancellationToken(false);
            using var client = new HttpClient() { Timeout = TimeSpan.FromHours(1) };
            using HttpResponseMessage response = await client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception($"The request returned with HTTP status code {response.StatusCode}");
            }

            var total = response.Content.Headers.ContentLength ?? -1L;
            var canReportProgress = total != -1;

            using (var stream = await response.Content.ReadAsStreamAsync())
            {
                var totalRead = 0L;
                var totalBytes = new List<byte>();
                var buffer = new byte[4096];
                var isMoreToRead = true;

                do
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

                    if (read == 0)
                    {
                        isMoreToRead = false;
                        DownloadFileCompleted?.Invoke(this, new DownloadProgressCompletedEventArgs { DataArray = totalBytes.ToArray() });
                    }
                    else
                    {
                        var data = new byte[read];
                        buffer.ToList().CopyTo(0, data, 0, read);

                        totalRead += read;
                        totalBytes.AddRange(data);

                        if (canReportProgress)
                        {
                            DownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs { TotalLength = total, DataArray = totalBytes.ToArray(), Percentage = ((totalRead * 1d) / (total * 1d) * 100) });
                        }
                    }
                }
                while (isMoreToRead);
            }
        }
    }
}
