using Talnodex.Sigma.ViewModels;
using Xamarin.Forms;

namespace Talnodex.Sigma.Views
{
    public class MainPage : TabbedPage
    {
        public MainPage()
        {
            Title = Constants.AppTitle;

            var viewModel = new MainViewModel();

            Children.Add(new AddFilePage { BindingContext = viewModel });
            Children.Add(new LibraryPage { BindingContext = viewModel });
        }
    }
}
