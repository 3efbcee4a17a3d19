using MvvmHelpers;
using Talnodex.Sigma.Services;

namespace Talnodex.Sigma.ViewModels {
    public class BaseNavigationViewModel : BaseViewModel {
        protected readonly IMicroService _microService = new MicroService ();
    }
}
