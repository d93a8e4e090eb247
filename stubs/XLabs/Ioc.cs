// Stand-in for XLabs.Ioc and XLabs.Ioc.Autofac (not served here): the container calls hand on to Autofac.
using Autofac;

namespace XLabs.Ioc
{
    public interface IResolver
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
    }

    public interface IDependencyContainer
    {
        IDependencyContainer Register<T>(T instance) where T : class;
        IResolver GetResolver();
    }

    public static class Resolver
    {
        internal static IResolver Current { get; private set; }

        public static void SetResolver(IResolver resolver)
        {
            Current = resolver;
        }

        public static T Resolve<T>() where T : class
        {
            return Current.Resolve<T>();
        }

        public static object Resolve(Type type)
        {
            return Current.Resolve(type);
        }
    }
}

namespace XLabs.Ioc.Autofac
{
    public class AutofacContainer : IDependencyContainer
    {
        private readonly IContainer _container;

        public AutofacContainer(IContainer container)
        {
            _container = container;
        }

        /// <summary>Adds the instance, under its static type, to the container that is already built.</summary>
        public IDependencyContainer Register<T>(T instance) where T : class
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(instance).As<T>();
            builder.Update(_container);
            return this;
        }

        public IResolver GetResolver()
        {
            return new AutofacResolver(_container);
        }
    }

    public class AutofacResolver : IResolver
    {
        private readonly IContainer _container;

        public AutofacResolver(IContainer container)
        {
            _container = container;
        }

        public T Resolve<T>() where T : class
        {
            return _container.ResolveOptional<T>();
        }

        public object Resolve(Type type)
        {
            return _container.ResolveOptional(type);
        }
    }
}
