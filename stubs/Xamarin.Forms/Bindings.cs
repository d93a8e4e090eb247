// Stand-in for Xamarin.Forms (not served here): bindable objects, bindings, commands and converters.
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>
    /// This enum has only three modes, in a different order. Xamarin.Forms' BindingMode is Default,
    /// TwoWay, OneWay, OneWayToSource, OneTime.
    /// </summary>
    public enum BindingMode { Default, OneWay, TwoWay }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class BindableProperty
    {
        internal BindableProperty(string propertyName, object defaultValue)
        {
            PropertyName = propertyName;
            DefaultValue = defaultValue;
        }

        public string PropertyName { get; }
        public object DefaultValue { get; }

        public static BindableProperty Create<TDeclarer, TPropertyType>(Expression<Func<TDeclarer, TPropertyType>> getter, TPropertyType defaultValue)
            where TDeclarer : BindableObject
        {
            return new BindableProperty(((MemberExpression)getter.Body).Member.Name, defaultValue);
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        private readonly Dictionary<BindableProperty, object> _values = new();
        private readonly List<BindingExpression> _bindings = new();
        private object _bindingContext;
        private bool _ownBindingContext;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get { return _bindingContext; }
            set
            {
                _ownBindingContext = true;
                SetBindingContext(value);
            }
        }

        internal void InheritBindingContext(object value)
        {
            if (!_ownBindingContext)
                SetBindingContext(value);
        }

        private void SetBindingContext(object value)
        {
            if (ReferenceEquals(_bindingContext, value))
                return;
            _bindingContext = value;
            foreach (var binding in _bindings.Where(b => b.Binding.Source == null))
                binding.Apply();
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged() { }

        public object GetValue(BindableProperty property)
        {
            return _values.TryGetValue(property, out var value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            // Every call raises PropertyChanged, even when the stored value is unchanged.
            // Xamarin.Forms raises PropertyChanging and PropertyChanged only when the value
            // differs.
            _values[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        internal void SetBinding(PropertyInfo property, Binding binding)
        {
            _bindings.Add(new BindingExpression(this, property, binding));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public sealed class Binding
    {
        public Binding() { }

        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; set; } = ".";
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
    }

    /// <summary>A binding applied to one property: follows its path, listening to each step, and writes back when two-way.</summary>
    internal sealed class BindingExpression
    {
        private readonly BindableObject _target;
        private readonly PropertyInfo _property;
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _listened = new();
        private object _leafOwner;
        private PropertyInfo _leaf;
        private bool _applying;

        public BindingExpression(BindableObject target, PropertyInfo property, Binding binding)
        {
            _target = target;
            _property = property;
            Binding = binding;
            // Only an explicit TwoWay mode writes back here, so Default never writes back. In
            // Xamarin.Forms, Default takes the target property's own default mode, which is
            // two-way for properties such as ListView.IsRefreshing.
            if (binding.Mode == BindingMode.TwoWay)
                target.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == property.Name && !_applying)
                        WriteBack();
                };
            Apply();
        }

        public Binding Binding { get; }

        public void Apply()
        {
            foreach (var (source, handler) in _listened)
                source.PropertyChanged -= handler;
            _listened.Clear();
            _leaf = null;
            var value = Binding.Source ?? _target.BindingContext;
            if (Binding.Path != ".")
                foreach (var part in Binding.Path.Split('.'))
                {
                    if (value == null)
                        break;
                    if (value is INotifyPropertyChanged notifier)
                    {
                        PropertyChangedEventHandler handler = (sender, args) =>
                        {
                            if (args.PropertyName == part || string.IsNullOrEmpty(args.PropertyName))
                                Apply();
                        };
                        notifier.PropertyChanged += handler;
                        _listened.Add((notifier, handler));
                    }
                    _leafOwner = value;
                    _leaf = value.GetType().GetProperty(part);
                    value = _leaf?.GetValue(value);
                }
            if (Binding.Converter != null)
                value = Binding.Converter.Convert(value, _property.PropertyType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
            _applying = true;
            try
            {
                _property.SetValue(_target, BindableObject.ConvertTo(value, _property.PropertyType));
            }
            finally
            {
                _applying = false;
            }
        }

        private void WriteBack()
        {
            if (_leaf == null || !_leaf.CanWrite)
                return;
            var value = _property.GetValue(_target);
            if (Binding.Converter != null)
                value = Binding.Converter.ConvertBack(value, _leaf.PropertyType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
            _leaf.SetValue(_leafOwner, BindableObject.ConvertTo(value, _leaf.PropertyType));
        }

        internal static object Evaluate(Binding binding, object source)
        {
            var value = source;
            if (binding.Path != ".")
                foreach (var part in binding.Path.Split('.'))
                    value = value?.GetType().GetProperty(part)?.GetValue(value);
            return binding.Converter == null ? value : binding.Converter.Convert(value, typeof(object), binding.ConverterParameter, CultureInfo.CurrentUICulture);
        }
    }

    public sealed class Command : ICommand
    {
        private readonly Action _execute;

        public Command(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Handlers are dropped, and there is no ChangeCanExecute. Xamarin.Forms' Command keeps the
        /// handlers and raises CanExecuteChanged when ChangeCanExecute is called.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
