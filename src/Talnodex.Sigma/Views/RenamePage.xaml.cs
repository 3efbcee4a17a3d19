using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PCLStorage;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Interfaces;
using Talnodex.Sigma.Models;
using Talnodex.Sigma.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talnodex.Sigma.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenamePage : PopupPage
    {
        private readonly FileItem _fileItem;

        protected MainViewModel ViewModel => BindingContext as MainViewModel;

        public RenamePage(FileItem fileItem)
        {
            InitializeComponent();

            _fileItem = fileItem;
            entryName.Text = Path.GetFileNameWithoutExtension(fileItem.Output.FileName);
        }

        private async void Cancel_OnClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async void Save_OnClicked(object sender, EventArgs e)
        {
            var fileName = entryName.Text?.Trim() + Path.GetExtension(_fileItem.Output.FileName);
            var workingFolder = DependencyService.Get<IFileService>(DependencyFetchTarget.GlobalInstance).RootFolder;

            if (string.IsNullOrEmpty(entryName.Text?.Trim()) || await workingFolder.CheckExistsAsync(fileName) != ExistenceCheckResult.NotFound)
            {
                "Please enter a new file name".ToToast();
                return;
            }

            if (await workingFolder.CheckExistsAsync(_fileItem.Output.FileName) != ExistenceCheckResult.FileExists)
            {
                "File not found".ToToast();
                return;
            }

            // rename file in working folder
            var file = await workingFolder.GetFileAsync(_fileItem.Output.FileName);
            await file.RenameAsync(fileName);

            // save new name and path
            var items = JsonConvert.DeserializeObject<List<FileItem>>(Settings.Items);
            var item = items.First(p => p.Id == _fileItem.Id);
            item.Output.FileName = file.Name;
            item.Output.FilePath = file.Path;
            Settings.Items = JsonConvert.SerializeObject(items);

            ViewModel.LoadItemsCommand.Execute(null);

            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
