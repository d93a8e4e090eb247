// Stand-in for Xamarin.Forms (not served here): messaging, platform services, the device and colours.
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public static class MessagingCenter
    {
        /// <summary>
        /// Subscribers and callbacks are held strongly and never removed, unlike Xamarin.Forms,
        /// which holds subscribers weakly and offers Unsubscribe.
        /// </summary>
        private static readonly List<(object Subscriber, string Message, Type Sender, Type Args, object Source, Action<object, object> Callback)> Subscriptions = new();

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null)
            where TSender : class
        {
            Subscriptions.Add((subscriber, message, typeof(TSender), typeof(TArgs), source, (sender, args) => callback((TSender)sender, (TArgs)args)));
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            foreach (var subscription in Subscriptions.ToList())
                if (subscription.Message == message && subscription.Sender == typeof(TSender) && subscription.Args == typeof(TArgs)
                    && (subscription.Source == null || ReferenceEquals(subscription.Source, sender)))
                    subscription.Callback(sender, args);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }

        public Type Implementor { get; }
    }

    public static class DependencyService
    {
        private static readonly List<Type> Implementors = new();
        private static readonly Dictionary<Type, object> Instances = new();

        /// <summary>Takes the <see cref="DependencyAttribute" />s of the assemblies that the platform's Forms.Init hands over.</summary>
        internal static void Initialize(IEnumerable<Assembly> assemblies)
        {
            Implementors.AddRange(assemblies.SelectMany(a => a.GetCustomAttributes<DependencyAttribute>()).Select(d => d.Implementor));
        }

        public static T Get<T>() where T : class
        {
            var implementor = Implementors.FirstOrDefault(typeof(T).IsAssignableFrom);
            if (implementor == null)
                return null;
            if (!Instances.TryGetValue(implementor, out var instance))
                Instances[implementor] = instance = Activator.CreateInstance(implementor);
            return (T)instance;
        }
    }

    public enum TargetPlatform { Other, iOS, Android, WinPhone, Windows }

    public static class Device
    {
        public static TargetPlatform OS { get; internal set; }

        public static T OnPlatform<T>(T iOS, T Android, T WinPhone)
        {
            return OS switch
            {
                TargetPlatform.iOS => iOS,
                TargetPlatform.Android => Android,
                _ => WinPhone
            };
        }
    }

    public struct Color
    {
        public Color(double r, double g, double b)
        {
            R = r;
            G = g;
            B = b;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }

        public static Color White => new(1, 1, 1);

        /// <summary>
        /// Unlike Xamarin.Forms, which also reads #RGB, #ARGB and #AARRGGBB, this stub decodes only
        /// #RRGGBB correctly and keeps no alpha; "#FFF" gives R 0, G 15/255, B 1.
        /// </summary>
        public static Color FromHex(string hex)
        {
            var rgb = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((rgb >> 16 & 0xFF) / 255.0, (rgb >> 8 & 0xFF) / 255.0, (rgb & 0xFF) / 255.0);
        }
    }
}
