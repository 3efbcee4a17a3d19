using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnodex.Sigma.Tests
{
    // Each test gets a new phone with empty storage and settings, unpaid, and a new Micro service reached through the proxy setting.
    public abstract class PhoneTest : IDisposable
    {
        private static readonly int Port = FreePort();
        private WebApplication _server;

        static PhoneTest()
        {
            Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{Port}");
        }

        protected PhoneTest()
        {
            Root = Directory.CreateTempSubdirectory("phone").FullName;
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Path.Combine(Root, "sdcard"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            UnpaidBilling.Purchases.Clear();
            _server = MicroServer.Build(Port);
            _server.Start();
            Phone = new Device.Phone(false);
        }

        protected string Root { get; }

        protected Device.Phone Phone { get; }

        protected string AppFolder => Path.Combine(Root, "sdcard", "Merge PDF");

        protected static List<FileItem> SavedItems => JsonConvert.DeserializeObject<List<FileItem>>(Settings.Items);

        protected void StopServer()
        {
            _server.StopAsync().Wait();
        }

        // Starts a new Micro service, with the given step in front of its endpoints if there is one.
        protected void StartServer(Func<HttpContext, Func<Task>, Task> step = null)
        {
            StopServer();
            _server.DisposeAsync().AsTask().Wait();
            _server = MicroServer.Build(Port);
            if (step != null)
                _server.Use(step);
            _server.Start();
        }

        // A PDF with one blank page of each given width (height 200), in the order given.
        protected string MakePdf(string name, params int[] widths)
        {
            var document = new PdfSharp.Pdf.PdfDocument();
            foreach (var width in widths)
                document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
            var path = Path.Combine(Root, name);
            document.Save(path);
            return path;
        }

        protected static int[] PageWidths(string path)
        {
            var document = PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            var widths = new int[document.PageCount];
            for (var i = 0; i < widths.Length; i++)
                widths[i] = (int)document.Pages[i].Width.Point;
            return widths;
        }

        protected string AddFile(string path)
        {
            Phone.Type("tap fabAddFile");
            return Phone.Type(path);
        }

        // Adds two PDFs (widths 100, 100 and 300) and merges them; the screen shows the library.
        protected string MergeTwo()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100, 100));
            AddFile(MakePdf("b.pdf", 300));
            return Phone.Type("tap fabProcess");
        }

        // Adds two PDFs (widths 100, 100 and 300), merges them while the service is down, then starts it again.
        protected void FailMergeTwoThenStartServer()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100, 100));
            AddFile(MakePdf("b.pdf", 300));
            StopServer();
            Phone.Type("tap fabProcess");
            StartServer();
        }

        public void Dispose()
        {
            _server.StopAsync().Wait();
            _server.DisposeAsync().AsTask().Wait();
            Directory.Delete(Root, true);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
