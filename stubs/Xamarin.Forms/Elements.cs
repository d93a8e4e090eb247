// Stand-in for Xamarin.Forms (not served here): the visual tree and the controls that CalsaNix's views use. Nothing draws them.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Element : BindableObject
    {
        private readonly List<Element> _children = new();

        public Element Parent { get; private set; }

        public IEnumerable<Element> LogicalChildren => _children;

        internal IDictionary<string, object> NameScope { get; set; }

        public T FindByName<T>(string name)
        {
            return NameScope != null && NameScope.TryGetValue(name, out var element) ? (T)element : default;
        }

        internal void Adopt(Element child)
        {
            if (child == null)
                return;
            child.Parent = this;
            _children.Add(child);
            child.InheritBindingContext(BindingContext);
        }

        internal void Disown(Element child)
        {
            if (child != null)
                _children.Remove(child);
        }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in _children)
                child.InheritBindingContext(BindingContext);
        }
    }

    /// <summary>A list of elements whose items become children of their owner.</summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        private readonly Element _owner;

        internal ElementCollection(Element owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Only insertion is overridden, so an item that is removed, replaced or cleared stays in
        /// the owner's LogicalChildren with its Parent still set. In Xamarin.Forms, removed
        /// children are unparented.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _owner.Adopt(item);
        }
    }

    public class VisualElement : Element
    {
        private bool _isVisible = true;

        public bool IsVisible { get { return _isVisible; } set { Set(ref _isVisible, value); } }
    }

    public class View : VisualElement { }

    public class Label : View
    {
        private string _text;

        public string Text { get { return _text; } set { Set(ref _text, value); } }
    }

    public class Button : View
    {
        private string _text;

        public string Text { get { return _text; } set { Set(ref _text, value); } }
        public ICommand Command { get; set; }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            Command?.Execute(null);
        }
    }

    [ContentProperty("Children")]
    public class StackLayout : View
    {
        public StackLayout()
        {
            Children = new ElementCollection<View>(this);
        }

        public IList<View> Children { get; }
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }
        public ICommand Command { get; set; }

        public event EventHandler Clicked;

        public void Activate()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            Command?.Execute(null);
        }
    }

    public class Cell : Element
    {
        public event EventHandler Tapped;

        public void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        private View _view;

        public View View
        {
            get { return _view; }
            set
            {
                // The old view is not disowned, so it stays among the cell's logical children.
                // Xamarin.Forms' ViewCell removes the previous view as a child when View is
                // replaced.
                _view = value;
                Adopt(value);
            }
        }
    }

    public class DataTemplate
    {
        private readonly Func<object> _loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            _loadTemplate = loadTemplate;
        }

        public object CreateContent()
        {
            return _loadTemplate();
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item)
        {
            Group = group;
            Item = item;
        }

        public object Group { get; }
        public object Item { get; }
    }

    public class ListView : View
    {
        private readonly Dictionary<object, Cell> _cells = new();
        private IEnumerable _itemsSource;
        private object _selectedItem;
        private bool _isRefreshing;

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                foreach (var cell in _cells.Values)
                    Disown(cell);
                _cells.Clear();
                Set(ref _itemsSource, value);
            }
        }

        public DataTemplate ItemTemplate { get; set; }
        public bool IsGroupingEnabled { get; set; }
        public Binding GroupDisplayBinding { get; set; }
        public object SelectedItem { get { return _selectedItem; } set { Set(ref _selectedItem, value); } }
        public bool IsPullToRefreshEnabled { get; set; }
        public ICommand RefreshCommand { get; set; }
        public bool IsRefreshing { get { return _isRefreshing; } set { Set(ref _isRefreshing, value); } }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>The rows as the list shows them: each group (null when not grouped) with its items.</summary>
        public IEnumerable<(object Group, IEnumerable Items)> Groups()
        {
            if (ItemsSource == null)
                return Enumerable.Empty<(object, IEnumerable)>();
            return IsGroupingEnabled
                ? ItemsSource.Cast<IEnumerable>().Select(group => ((object)group, group))
                : new[] { ((object)null, ItemsSource) };
        }

        public string GroupName(object group)
        {
            return GroupDisplayBinding == null ? null : BindingExpression.Evaluate(GroupDisplayBinding, group)?.ToString();
        }

        /// <summary>The cell of an item, made from <see cref="ItemTemplate" /> the first time it is shown.</summary>
        public Cell CellFor(object item)
        {
            if (!_cells.TryGetValue(item, out var cell))
            {
                // A null ItemTemplate throws here. Xamarin.Forms' ListView falls back to a text
                // cell that shows the item's ToString().
                _cells[item] = cell = (Cell)ItemTemplate.CreateContent();
                cell.BindingContext = item;
                Adopt(cell);
            }
            return cell;
        }

        public void SendItemTapped(object group, object item)
        {
            // Setting SelectedItem raises only PropertyChanged here. Xamarin.Forms' ListView also
            // raises ItemSelected before ItemTapped, and this stub has no such event.
            SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(group, item));
            CellFor(item).OnTapped();
        }

        public void SendRefreshing()
        {
            // This runs RefreshCommand without checking CanExecute and has no Refreshing event.
            // Xamarin.Forms' ListView also raises Refreshing when a pull starts.
            IsRefreshing = true;
            RefreshCommand?.Execute(null);
        }
    }

    public abstract class ImageSource { }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }
    }

    public abstract class WebViewSource { }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public class WebNavigatedEventArgs : EventArgs
    {
        public WebNavigatedEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public class WebView : View
    {
        private WebViewSource _source;

        public WebViewSource Source { get { return _source; } set { Set(ref _source, value); } }

        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatedEventArgs> Navigated;

        public void SendNavigating(WebNavigatingEventArgs args)
        {
            Navigating?.Invoke(this, args);
        }

        public void SendNavigated(WebNavigatedEventArgs args)
        {
            Navigated?.Invoke(this, args);
        }
    }
}
