using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.IAP;
using Talnodex.Sigma.Models;
using Xunit;
using FileInfo = Talnodex.Sigma.Models.FileInfo;

namespace Talnodex.Sigma.Tests
{
    public class RuleTests : PhoneTest
    {
        [Theory]
        [InlineData(FileStatus.Init, "Process canceled")]
        [InlineData(FileStatus.Uploading, "File is uploading ...")]
        [InlineData(FileStatus.UploadFailed, "Upload failed")]
        [InlineData(FileStatus.UploadCompleted, "Upload completed")]
        [InlineData(FileStatus.Converting, "File is processing ...")]
        [InlineData(FileStatus.ConvertFailed, "Process failed")]
        [InlineData(FileStatus.ConvertCompleted, "Process completed")]
        [InlineData(FileStatus.Downloading, "File is downloading ...")]
        [InlineData(FileStatus.DownloadFailed, "Download failed")]
        [InlineData(FileStatus.DownloadCompleted, "Download completed")]
        public void FileItemShowsInputUntilDoneWithStatusDetail(FileStatus status, string detail)
        {
            var item = new FileItem
            {
                Input = new[] { new FileInfo { FileName = "a.pdf", Icon = "pdf" } },
                Output = new FileInfo { Icon = "out" },
                FileStatus = status
            };

            Assert.Equal(detail, item.DisplayDetail);
            Assert.Equal("a.pdf", item.DisplayText);
            Assert.Equal("pdf", item.DisplayIcon);
            Assert.Equal(Xamarin.Forms.Color.Red, item.DisplayDetailColor);
        }

        [Fact]
        public void DoneFileItemShowsOutputWithDateAndSize()
        {
            Phone.Start();
            Directory.CreateDirectory(AppFolder);
            File.WriteAllText(Path.Combine(AppFolder, "m.pdf"), "x");
            var item = new FileItem
            {
                Input = new[] { new FileInfo { FileName = "a.pdf", Icon = "pdf" } },
                Output = new FileInfo { FileName = "m.pdf", FilePath = Path.Combine(AppFolder, "m.pdf"), FileSize = 2048, Icon = "out" },
                FileStatus = FileStatus.Done
            };

            Assert.Equal($"{item.CreatedAt:yyyy MMMM dd}  •  2.00 KB", item.DisplayDetail);
            Assert.Equal("m.pdf", item.DisplayText);
            Assert.Equal("out", item.DisplayIcon);
            Assert.Equal(Xamarin.Forms.Color.Default, item.DisplayDetailColor);
        }

        [Theory]
        [InlineData(0L, "0.00 B")]
        [InlineData(1023L, "1023.00 B")]
        [InlineData(1536L, "1.50 KB")]
        [InlineData(5L * 1024 * 1024, "5.00 MB")]
        [InlineData(3L * 1024 * 1024 * 1024, "3.00 GB")]
        [InlineData(2048L * 1024 * 1024 * 1024 * 1024, "2048.00 TB")]
        public void ToDisplaySizeUsesLargestUnitUpToTB(long size, string text)
        {
            Assert.Equal(text, size.ToDisplaySize());
        }

        [Theory]
        [InlineData(".PDF", "pdf")]
        [InlineData(".Jpeg", "image")]
        [InlineData(".docm", "doc")]
        [InlineData(".xlsm", "xls")]
        [InlineData(".pptx", "ppt")]
        [InlineData(".mhtml", "html")]
        [InlineData(".rtf", "txt")]
        [InlineData(".7z", "zip")]
        [InlineData(".msg", "email")]
        [InlineData(".xps", "xps")]
        [InlineData(".vstx", "vsd")]
        [InlineData(".svg", "")]
        [InlineData(".exe", "")]
        public void DefaultIconByExtensionIgnoringCase(string extension, string icon)
        {
            Assert.Equal(icon, FileExtensions.DefaultIcon(extension));
        }

        [Fact]
        public void FailedMergeShowsSomethingWentWrongAndRemoveClearsIt()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100));
            File.WriteAllText(Path.Combine(Root, "not.pdf"), "not a pdf");
            AddFile(Path.Combine(Root, "not.pdf"));

            var failed = Phone.Type("tap fabProcess");
            var removed = Phone.Type("tap Remove");

            Assert.Contains("Something went wrong. Please try again", failed);
            Assert.Contains("[Start Over]", failed);
            Assert.DoesNotContain("Something went wrong", removed);
            Assert.Empty(SavedItems);
        }

        [Fact]
        public void FailedUploadShowsSomethingWentWrongAndStartOverTriesAgain()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100));
            AddFile(MakePdf("b.pdf", 300));
            StopServer();

            var failed = Phone.Type("tap fabProcess");
            var again = Phone.Type("tap Start Over");

            Assert.Contains("Something went wrong. Please try again", failed);
            Assert.Contains("Merging 2 files", again);
            Assert.Contains("Something went wrong. Please try again", again);
            Assert.Empty(SavedItems);
        }

        [Fact]
        public void UploadWithoutIdStopsBeforeMerge()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100));
            AddFile(MakePdf("b.pdf", 300));
            var uploads = 0;
            StartServer(async (context, next) =>
            {
                // the service gives no id for the first file
                if (context.Request.Path == "/Micro/UploadFile" && uploads++ == 0)
                    await context.Response.WriteAsync("null");
                else
                    await next();
            });

            var screen = Phone.Type("tap fabProcess");

            Assert.Contains("Something went wrong. Please try again", screen);
            Assert.Equal(1, uploads);
            Assert.Empty(SavedItems);
        }

        [Fact]
        public void StartOverWhenServiceIsBackWritesWholeMergeOverCopiedFile()
        {
            FailMergeTwoThenStartServer();
            var merged = Path.Combine(AppFolder, "Merged File.pdf");
            File.Copy(MakePdf("c.pdf", Enumerable.Repeat(400, 40).ToArray()), merged, true);

            var screen = Phone.Type("tap Start Over");

            Assert.DoesNotContain("Something went wrong", screen);
            Assert.Equal(new[] { 100, 100, 300 }, PageWidths(merged));
            Assert.Equal(new System.IO.FileInfo(merged).Length, SavedItems.Single().Output.FileSize);
        }

        [Fact]
        public void StartOverAfterClearAllKeepsTheNewerMergeFile()
        {
            FailMergeTwoThenStartServer();
            Phone.Type("tap Clear all");
            Phone.Type("Yes");
            Phone.Type("tab 1");
            AddFile(MakePdf("c.pdf", 400));
            AddFile(MakePdf("d.pdf", 500));
            Phone.Type("tap fabProcess");

            Phone.Type("tap Start Over");

            Assert.Equal(new[] { 400, 500 }, PageWidths(Path.Combine(AppFolder, "Merged File.pdf")));
            Assert.Equal(new[] { 100, 100, 300 }, PageWidths(SavedItems.First().Output.FilePath));
            Assert.Equal(2, SavedItems.Select(p => p.Output.FilePath).Distinct().Count());
        }

        [Fact]
        public void FreeVersionMustWaitAfterMerge()
        {
            MergeTwo();
            Phone.Type("tab 1");
            var before = Phone.Output.Length;

            var screen = Phone.Type("tap fabAddFile");

            Assert.Contains("Please wait for: 3 hours, 59 minutes", screen);
            Assert.DoesNotContain("pick a file", Phone.Output.Substring(before));
        }

        [Fact]
        public void ProVersionSkipsTheWait()
        {
            UnpaidBilling.Purchases.Add(new InAppBillingPurchase { ProductId = IAPConstants.ProVersion });
            MergeTwo();
            Phone.Type("tab 1");

            var screen = Phone.Type("tap fabAddFile");

            Assert.DoesNotContain("-- popup --", screen);
            Assert.Contains("pick a file", Phone.Output);
        }
    }
}
