/*
 * Hides the base NavigationService with a property that returns a service assigned through the
 * setter. If none was assigned, it resolves NavigationService<TViewModel> from the container on
 * each read.
 */
using CalsaNix.Services;
using XLabs.Ioc;
using XLabs.Platform.Services;

namespace CalsaNix.ViewModels
{
    public class NavigationViewModel<TViewModel> : ViewModelBase
        where TViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        public new INavigationService NavigationService
        {
            get
            {
                return _navigationService ?? Resolver.Resolve<NavigationService<TViewModel>>();
            }
            set { _navigationService = value; }
        }
    }
}
