// Stand-in for XLabs.Forms and XLabs.Platform (not served here): view models, the view factory and page navigation.
using System.ComponentModel;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Services;

namespace XLabs.Platform.Services
{
    public interface INavigationService
    {
        void RegisterPage(string key, Type pageType);
        void NavigateTo(string pageKey, bool animated, params object[] args);
        void NavigateTo<TViewModel>(bool animated, params object[] args) where TViewModel : Forms.Mvvm.ViewModel;
    }
}

namespace XLabs.Forms.Mvvm
{
    public class ViewModel : INotifyPropertyChanged
    {
        private bool _isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public INavigationService NavigationService { get; set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class BaseView : ContentPage { }

    public class NavigationView : NavigationPage
    {
        public NavigationView(Page root) : base(root) { }
    }

    public static class ViewFactory
    {
        private static readonly Dictionary<Type, (Type View, Func<IResolver, object> Create)> Views = new();

        public static void Register<TView, TViewModel>(Func<IResolver, TViewModel> func = null)
            where TView : Page
            where TViewModel : ViewModel
        {
            Views[typeof(TViewModel)] = (typeof(TView), func == null ? null : resolver => func(resolver));
        }

        public static Page CreatePage<TViewModel, TPage>(Action<TViewModel, TPage> initialiser = null)
            where TViewModel : ViewModel
            where TPage : Page
        {
            return CreatePage(typeof(TViewModel), typeof(TPage), new object[0], (model, page) => initialiser?.Invoke((TViewModel)model, (TPage)page));
        }

        /// <summary>Makes the page with the arguments given and binds it to its view model, from the registered function or the container.</summary>
        internal static Page CreatePage(Type viewModelType, Type pageType, object[] args, Action<object, Page> initialiser = null)
        {
            Views.TryGetValue(viewModelType, out var view);
            var page = (Page)Activator.CreateInstance(pageType ?? view.View, args);
            var model = view.Create != null ? view.Create(Resolver.Current) : Resolver.Resolve(viewModelType) ?? Activator.CreateInstance(viewModelType);
            initialiser?.Invoke(model, page);
            page.BindingContext = model;
            return page;
        }
    }
}

namespace XLabs.Forms.Services
{
    public class NavigationService : INavigationService
    {
        private readonly INavigation _navigation;
        private readonly Dictionary<string, Type> _pages = new();

        public NavigationService(INavigation navigation)
        {
            _navigation = navigation;
        }

        public void RegisterPage(string key, Type pageType)
        {
            _pages[key] = pageType;
        }

        public void NavigateTo(string pageKey, bool animated, params object[] args)
        {
            _navigation.PushAsync((Page)Activator.CreateInstance(_pages[pageKey], args));
        }

        public void NavigateTo<TViewModel>(bool animated, params object[] args) where TViewModel : Mvvm.ViewModel
        {
            _navigation.PushAsync(Mvvm.ViewFactory.CreatePage(typeof(TViewModel), null, args));
        }
    }
}
