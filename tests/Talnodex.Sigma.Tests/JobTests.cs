using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;
using Plugin.InAppBilling;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.IAP;
using Talnodex.Sigma.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace Talnodex.Sigma.Tests
{
    public class JobTests : PhoneTest
    {
        [Fact]
        public void StartShowsBothTabsUnpaidWithBanner()
        {
            var screen = Phone.Start();

            Assert.Contains("tabs: [New File]  Library", screen);
            Assert.Contains("toolbar: Purchase | Rate Us", screen);
            Assert.Contains("[ad banner]", screen);
            Assert.False(Settings.IsProVersion);
        }

        [Fact]
        public void AddPdfShowsRowWithNameAndSizeAndCancelAddsNothing()
        {
            Phone.Start();
            var pdf = MakePdf("a.pdf", 100);

            Phone.Type("tap fabAddFile");
            var screen = Phone.Type(pdf);
            var cancelled = AddFile("");

            Assert.Contains("pick a file (application/pdf)", Phone.Output);
            Assert.Contains($"1. a.pdf | {new FileInfo(pdf).Length.ToDisplaySize()}", screen);
            Assert.DoesNotContain("2. ", cancelled);
        }

        [Fact]
        public void ReorderMovesRowAndSwipeRemovesIt()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100));
            AddFile(MakePdf("b.pdf", 300));

            var moved = Phone.Type("move 2 1");
            var swiped = Phone.Type("swipe 1");

            Assert.Matches(@"1\. b\.pdf.*\n.*2\. a\.pdf", moved);
            Assert.Contains("1. a.pdf", swiped);
            Assert.DoesNotContain("b.pdf", swiped);
        }

        [Fact]
        public void MergeWritesMergedFileInOrderAndListsIt()
        {
            var screen = MergeTwo();

            Assert.Contains("tabs: New File  [Library]", screen);
            Assert.Matches(@"1\. Merged File\.pdf \| \d{4} \w+ \d\d  •  [\d.]+ KB", screen);
            Assert.Equal(new[] { 100, 100, 300 }, PageWidths(Path.Combine(AppFolder, "Merged File.pdf")));
            Assert.Equal("Merged File.pdf", SavedItems.Single().Output.FileName);
        }

        [Fact]
        public void MergeNeedsTwoFiles()
        {
            Phone.Start();
            AddFile(MakePdf("a.pdf", 100));

            var screen = Phone.Type("tap fabProcess");

            Assert.Contains("toast: You need select at least 2 files to merge", Phone.Output);
            Assert.Contains("[New File]", screen);
            Assert.False(File.Exists(Path.Combine(AppFolder, "Merged File.pdf")));
            Assert.True(DependencyService.Get<IToastNotifier>().Notify(ToastNotificationType.Info, "INFO", "shown", System.TimeSpan.FromSeconds(2.5)).IsCompleted);
        }

        [Fact]
        public void LibraryRowOpensFileAndMissingFileShowsNotFound()
        {
            MergeTwo();

            Phone.Type("row 1");
            File.Delete(Path.Combine(AppFolder, "Merged File.pdf"));
            var screen = Phone.Type("tab 2");

            Assert.Contains($"open file://{AppFolder}/Merged File.pdf as application/pdf", Phone.Output);
            Assert.Contains("1. Merged File.pdf | File not found", screen);
        }

        [Fact]
        public void InfoDrawerOpensAndSharesWithChooser()
        {
            MergeTwo();

            var drawer = Phone.Type("info 1");
            Phone.Type("tap optOpen");
            Phone.Type("info 1");
            var closed = Phone.Type("tap optShare");

            Assert.Contains("-- drawer --", drawer);
            Assert.Contains($"{AppFolder}/Merged File.pdf", drawer);
            Assert.Contains($"open file://{AppFolder}/Merged File.pdf as application/pdf (chooser: Select App)", Phone.Output);
            Assert.Contains($"share file://{AppFolder}/Merged File.pdf as application/pdf (chooser: Select App)", Phone.Output);
            Assert.DoesNotContain("-- drawer --", closed);
        }

        [Fact]
        public void RenameRenamesFileAndSavedEntry()
        {
            MergeTwo();

            Phone.Type("info 1");
            Assert.Contains("<Merged File>", Phone.Type("tap optRename"));
            Phone.Type("text entryName Combined");
            var screen = Phone.Type("tap Save");

            Assert.Contains("1. Combined.pdf", screen);
            Assert.Equal(new[] { "Combined.pdf" }, Directory.GetFiles(AppFolder).Select(Path.GetFileName));
            Assert.Equal(Path.Combine(AppFolder, "Combined.pdf"), SavedItems.Single().Output.FilePath);
        }

        [Fact]
        public void DeleteRemovesFileAndSavedEntry()
        {
            MergeTwo();

            Phone.Type("info 1");
            var screen = Phone.Type("tap optDelete");

            Assert.DoesNotContain("Merged File.pdf", screen);
            Assert.Empty(Directory.GetFiles(AppFolder));
            Assert.Empty(SavedItems);
        }

        [Fact]
        public void ClearAllAsksThenRemovesFilesAndEntries()
        {
            MergeTwo();

            Phone.Type("tap Clear all");
            var kept = Phone.Type("No");
            Phone.Type("tap Clear all");
            var cleared = Phone.Type("Yes");

            Assert.Contains("alert: Clear all: Are you sure you want to delete all converted files? [Yes] [No]", Phone.Output);
            Assert.Contains("1. Merged File.pdf", kept);
            Assert.DoesNotContain("Merged File.pdf", cleared);
            Assert.Empty(Directory.GetFiles(AppFolder));
            Assert.Empty(SavedItems);
        }

        [Fact]
        public void RateUsOpensStorePageOfPackage()
        {
            Phone.Start();

            Phone.Type("tap Rate Us");

            Assert.Contains("open https://play.google.com/store/apps/details?id=com.talnodex.mergepdf", Phone.Output);
        }

        [Fact]
        public void UnpaidPurchaseStaysLockedAndIsRecorded()
        {
            Phone.Start();

            Phone.Type("tap Purchase");
            var screen = Phone.Type("tap btnPurchase");

            Assert.Contains("-- popup --", screen);
            Assert.Contains("toolbar: Purchase", screen);
            Assert.Contains("item proversion, status False, app com.talnodex.mergepdf 1", Phone.Output);
            Assert.False(Settings.IsProVersion);
        }

        [Fact]
        public async Task ProHasNoPurchaseItemNoAdsAndSaysAlreadyPurchased()
        {
            Phone.Start();
            Phone.Type("tap Purchase");
            UnpaidBilling.Purchases.Add(new InAppBillingPurchase { ProductId = IAPConstants.ProVersion });
            await IAPServices.LoadPurchased();

            Phone.Type("tap btnPurchase");
            var screen = Phone.Start();

            Assert.Contains("toast: This item already purchased", Phone.Output);
            Assert.Contains("toolbar: Rate Us", screen);
            Assert.DoesNotContain("[ad banner]", screen);
            Assert.DoesNotContain("[ad banner]", Phone.Type("tab 2"));
        }
    }
}
