// Stand-in for Xamarin.Forms (not served here): the application, pages, navigation stacks and alerts.
namespace Xamarin.Forms
{
    public class Application : Element
    {
        private Page _mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public Page MainPage
        {
            get { return _mainPage; }
            set
            {
                _mainPage = value;
                Adopt(value);
            }
        }

        internal List<Page> ModalStack { get; } = new();

        /// <summary>
        /// Nothing shown calls these three hooks. In Xamarin.Forms, the platform calls OnStart
        /// after LoadApplication, and calls OnSleep and OnResume as the app goes to and from the
        /// background.
        /// </summary>
        protected virtual void OnStart() { }

        protected virtual void OnSleep() { }

        protected virtual void OnResume() { }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }

        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync(bool animated);
    }

    /// <summary>A page's navigation: pushes go to the navigation page that holds it, modals to the application.</summary>
    internal sealed class Navigator : INavigation
    {
        private readonly Page _page;

        public Navigator(Page page)
        {
            _page = page;
        }

        private NavigationPage NavigationPage
        {
            get
            {
                Element element = _page;
                while (element != null && !(element is NavigationPage))
                    element = element.Parent;
                return (NavigationPage)element;
            }
        }

        public IReadOnlyList<Page> ModalStack => Application.Current.ModalStack;

        public Task PushAsync(Page page)
        {
            // With no NavigationPage among the ancestors, this throws a NullReferenceException. On
            // Android, Xamarin.Forms throws an InvalidOperationException that asks for a
            // NavigationPage.
            NavigationPage.Push(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            return Task.FromResult(NavigationPage.Pop());
        }

        public Task PushModalAsync(Page page)
        {
            Application.Current.ModalStack.Add(page);
            Application.Current.Adopt(page);
            return Task.CompletedTask;
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            return PushModalAsync(page);
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            var modals = Application.Current.ModalStack;
            var page = modals[modals.Count - 1];
            modals.Remove(page);
            Application.Current.Disown(page);
            return Task.FromResult(page);
        }
    }

    /// <summary>What a page asks the platform to show in an alert; the platform sets the answer.</summary>
    public class AlertArguments
    {
        public AlertArguments(string title, string message, string accept, string cancel)
        {
            Title = title;
            Message = message;
            Accept = accept;
            Cancel = cancel;
        }

        public string Title { get; }
        public string Message { get; }
        public string Accept { get; }
        public string Cancel { get; }
        public TaskCompletionSource<bool> Result { get; } = new();

        public void SetResult(bool result)
        {
            Result.TrySetResult(result);
        }
    }

    public class Page : VisualElement
    {
        public const string AlertSignalName = "Xamarin.SendAlert";
        private string _title;
        private bool _isBusy;

        public Page()
        {
            Navigation = new Navigator(this);
            ToolbarItems = new ElementCollection<ToolbarItem>(this);
        }

        public string Title { get { return _title; } set { Set(ref _title, value); } }
        public bool IsBusy { get { return _isBusy; } set { Set(ref _isBusy, value); } }
        public INavigation Navigation { get; }
        public IList<ToolbarItem> ToolbarItems { get; }

        public event EventHandler Appearing;

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var args = new AlertArguments(title, message, accept, cancel);
            MessagingCenter.Send(this, AlertSignalName, args);
            return args.Result.Task;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        protected virtual void OnAppearing() { }

        public void SendAppearing()
        {
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Lays the page out again; with no renderer there is nothing to measure.</summary>
        public void ForceLayout() { }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        private View _content;

        public View Content
        {
            get { return _content; }
            set
            {
                _content = value;
                Adopt(value);
            }
        }
    }

    public class TabbedPage : Page
    {
        private Page _currentPage;

        public TabbedPage()
        {
            Children = new ElementCollection<Page>(this);
        }

        public IList<Page> Children { get; }

        public Page CurrentPage
        {
            // Assigning CurrentPage does not check that the page is a child, and it raises no
            // CurrentPageChanged. Xamarin.Forms' TabbedPage raises that event.
            get { return _currentPage ?? Children.FirstOrDefault(); }
            set { Set(ref _currentPage, value); }
        }
    }

    public class NavigationPage : Page
    {
        private static readonly BindableProperty BackButtonTitleProperty = new("BackButtonTitle", null);
        private static readonly BindableProperty TitleIconProperty = new("TitleIcon", null);
        private readonly List<Page> _stack = new();

        public NavigationPage(Page root)
        {
            Push(root);
        }

        public Color BarBackgroundColor { get; set; }
        public Color BarTextColor { get; set; }
        public Page CurrentPage => _stack[_stack.Count - 1];
        public int StackDepth => _stack.Count;

        internal void Push(Page page)
        {
            _stack.Add(page);
            Adopt(page);
            OnPropertyChanged(nameof(CurrentPage));
        }

        internal Page Pop()
        {
            // The root page is popped too, which leaves the stack empty so that CurrentPage then
            // throws. Xamarin.Forms' NavigationPage does not pop its root, and it raises a Popped
            // event.
            var page = CurrentPage;
            _stack.Remove(page);
            Disown(page);
            OnPropertyChanged(nameof(CurrentPage));
            return page;
        }

        public static void SetBackButtonTitle(BindableObject page, string value)
        {
            page.SetValue(BackButtonTitleProperty, value);
        }

        public static void SetTitleIcon(BindableObject page, FileImageSource value)
        {
            page.SetValue(TitleIconProperty, value);
        }
    }
}
