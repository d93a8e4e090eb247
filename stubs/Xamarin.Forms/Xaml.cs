// Stand-in for Xamarin.Forms (not served here): loads a page's embedded XAML at run time, as InitializeComponent asks.
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            using var stream = callingType.Assembly.GetManifestResourceStream(callingType.Name + ".xaml");
            var loader = new XamlLoader(view);
            loader.Fill(view, XDocument.Load(stream).Root);
            if (view is Element element)
                element.NameScope = loader.Names;
            return view;
        }
    }

    internal sealed class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly object _root;
        private readonly Dictionary<string, object> _resources = new();

        public XamlLoader(object root)
        {
            _root = root;
        }

        public Dictionary<string, object> Names { get; } = new();

        private object Create(XElement element)
        {
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate(() => Create(element.Elements().Single()));
            var instance = Activator.CreateInstance(TypeOf(element.Name.Namespace, element.Name.LocalName));
            Fill(instance, element);
            return instance;
        }

        public void Fill(object instance, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                    Names[attribute.Value] = instance;
                else if (attribute.Name.Namespace != X)
                    Set(instance, attribute.Name.LocalName, attribute.Value, element);
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                    Add(instance, instance.GetType().GetCustomAttribute<ContentPropertyAttribute>(true).Name, Create(child));
                else if (child.Name.LocalName.EndsWith(".Resources"))
                    foreach (var resource in child.Descendants().Where(d => d.Attribute(X + "Key") != null))
                        _resources[resource.Attribute(X + "Key").Value] = Create(resource);
                else
                    foreach (var value in child.Elements())
                        Add(instance, child.Name.LocalName.Substring(dot + 1), Create(value));
            }
        }

        private static void Add(object instance, string propertyName, object value)
        {
            var property = instance.GetType().GetProperty(propertyName);
            if (property.PropertyType.IsInstanceOfType(value))
                property.SetValue(instance, value);
            else
                ((IList)property.GetValue(instance)).Add(value);
        }

        private void Set(object instance, string name, string text, XElement element)
        {
            var type = instance.GetType();
            var eventInfo = type.GetEvent(name);
            if (eventInfo != null)
            {
                var handler = _root.GetType().GetMethod(text, Members);
                eventInfo.AddEventHandler(instance, Delegate.CreateDelegate(eventInfo.EventHandlerType, _root, handler));
                return;
            }
            var property = type.GetProperty(name);
            var value = text.StartsWith("{") ? Markup(text, element) : text;
            if (value is Binding binding && property.PropertyType != typeof(Binding))
                ((BindableObject)instance).SetBinding(property, binding);
            else
                property.SetValue(instance, BindableObject.ConvertTo(value, property.PropertyType));
        }

        /// <summary>Reads a markup extension: Binding, StaticResource, x:Static or x:Reference.</summary>
        private object Markup(string text, XElement element)
        {
            var body = text.Substring(1, text.Length - 2).Trim();
            var space = body.IndexOf(' ');
            var kind = space < 0 ? body : body.Substring(0, space);
            var argument = space < 0 ? string.Empty : body.Substring(space + 1).Trim();
            switch (kind)
            {
                case "StaticResource":
                    // Only resources declared earlier in this same XAML file are found, and a
                    // missing key throws KeyNotFoundException; in Xamarin.Forms StaticResource
                    // also searches parent elements and the application's resources and reports a
                    // XamlParseException.
                    return _resources[argument];
                case "x:Reference":
                    return Names[argument];
                case "x:Static":
                    var colon = argument.IndexOf(':');
                    var dot = argument.LastIndexOf('.');
                    var owner = TypeOf(element.GetNamespaceOfPrefix(argument.Substring(0, colon)), argument.Substring(colon + 1, dot - colon - 1));
                    var member = owner.GetMember(argument.Substring(dot + 1), Members).Single();
                    return member is PropertyInfo property ? property.GetValue(null) : ((FieldInfo)member).GetValue(null);
            }
            var binding = new Binding();
            foreach (var part in SplitArguments(argument))
            {
                var equals = part.IndexOf('=');
                if (equals < 0)
                {
                    binding.Path = part;
                    continue;
                }
                var valueText = part.Substring(equals + 1).Trim();
                var value = valueText.StartsWith("{") ? Markup(valueText, element) : valueText;
                var property = typeof(Binding).GetProperty(part.Substring(0, equals).Trim());
                property.SetValue(binding, BindableObject.ConvertTo(value, property.PropertyType));
            }
            return binding;
        }

        private static IEnumerable<string> SplitArguments(string text)
        {
            var depth = 0;
            var start = 0;
            for (var i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    if (i > start)
                        yield return text.Substring(start, i - start).Trim();
                    start = i + 1;
                }
                else if (text[i] == '{')
                    depth++;
                else if (text[i] == '}')
                    depth--;
            }
        }

        private Type TypeOf(XNamespace xmlns, string name)
        {
            const string clr = "clr-namespace:";
            if (!xmlns.NamespaceName.StartsWith(clr))
                return typeof(Page).Assembly.GetType("Xamarin.Forms." + name, true);
            var parts = xmlns.NamespaceName.Substring(clr.Length).Split(";assembly=");
            var assembly = parts.Length > 1 ? Assembly.Load(parts[1]) : _root.GetType().Assembly;
            return assembly.GetType(parts[0] + "." + name, true);
        }
    }
}
