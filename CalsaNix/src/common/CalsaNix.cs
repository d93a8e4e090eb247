/*
 * App startup. Builds the Autofac container and installs it as the XLabs resolver, then registers
 * which view model each page uses and applies the saved culture. After that it builds a tabbed
 * main page with four navigation tabs. Each tab gets its own NavigationService<TViewModel>, bound
 * to that tab's page navigation, registered in the container and assigned to the view model.
 * Because the service type differs for each view model, every NavigationViewModel resolves the
 * service of its own tab. A language change only forces the tabs and the main page to lay out
 * again.
 */
using System;
using System.Net.Http;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using CalsaNix.Helpers;
using CalsaNix.Pages;
using CalsaNix.Resources;
using CalsaNix.Services;
using CalsaNix.ViewModels;
using XLabs.Forms.Mvvm;
using XLabs.Ioc;
using XLabs.Ioc.Autofac;
using Xamarin.Forms;

namespace CalsaNix
{
    public class App : Application
    {
        public bool MediaPlayerIsInFullscreen { get; set; }

        public App()
        {
            // Bootstrap must run before Run, because Run reads the container that Bootstrap
            // stores. The Resolve call below needs Run to have installed the resolver.
            IDependencyContainer dependencyContainer = IoC.Bootstrap();

            IoC.Run();
            IoC.RegisterViews(); //Inversión de control de vistas, nos permite tener accesbilidad a navegación y comandos desde ElementoVM

            var settings = Resolver.Resolve<IUserSettingsService>();
            // Applied before the tabs are created, because their titles are read from AppResources
            // at creation time.
            settings.SetAppCulture();

            var mainPage = new MainPage();

            var agendaPage = CreateNavigationPage<AgendaViewModel, AgendaPage>(AppResources.Agenda, dependencyContainer);
            agendaPage.IconFont = IonicIcons.Calendar;
            mainPage.Children.Add(agendaPage);

            var radioPage = CreateNavigationPage<RadioViewModel, RadioPage>(AppResources.Radio, dependencyContainer);
            radioPage.IconFont = IonicIcons.RadioWaves;
            mainPage.Children.Add(radioPage);

            var newsPage = CreateNavigationPage<NewsViewModel, NewsPage>(AppResources.News, dependencyContainer);
            newsPage.IconFont = IonicIcons.Paper;
            mainPage.Children.Add(newsPage);

            var settingsPage = CreateNavigationPage<SettingsViewModel, SettingsPage>(AppResources.Settings, dependencyContainer);
            settingsPage.IconFont = IonicIcons.Gear;
            mainPage.Children.Add(settingsPage);

            // Titles assigned at creation are not set again here. The handler only forces a
            // relayout of each tab and then of the main page.
            settings.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != "CurrentLanguage")
                {
                    return;
                }

                agendaPage.ForceLayout();
                radioPage.ForceLayout();
                newsPage.ForceLayout();
                settingsPage.ForceLayout();

                mainPage.ForceLayout();
            };

            MainPage = mainPage;
        }

        /// <summary>
        /// ViewFactory builds the page and its view model and then calls the callback with both.
        /// The callback wires a navigation service to that page's Navigation and registers the web
        /// browser page key so this tab can open it. The service is then put in the container and
        /// on the model. The result is wrapped in a navigation page styled with the app colours.
        /// </summary>
        private static TabbedNavigationPage CreateNavigationPage<TViewModel, TPage>(string title, IDependencyContainer dependencyContainer)
            where TViewModel : ViewModelBase
            where TPage : Page
        {
            var page = ViewFactory.CreatePage<TViewModel, TPage>(
                            (model, view) =>
                            {
                                //inversión de control distribuido
                                var navigationService = new NavigationService<TViewModel>(view.Navigation);
                                navigationService.RegisterPage(WebBrowserPage.PageKey, typeof(WebBrowserPage));
                                dependencyContainer.Register(navigationService);

                                model.NavigationService = navigationService;
                            });

            return new TabbedNavigationPage(page)
            {
                Title = title,
                BarBackgroundColor = Colors.Primary,
                BarTextColor = Colors.Secondary
            };
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }

    /// <summary>
    /// Holds the one Autofac container and its XLabs wrapper in static fields that all methods here
    /// share.
    /// </summary>
    public static class IoC
    {
        private static IContainer _container;
        private static IDependencyContainer _dependencyContainer;

        public static void RegisterViews() //registramos cómo puede crear VM de páginas  (inversión)
        {
            //Inversión de control de vistas, nos permite tener accesbilidad a navegación y comandos desde ElementoVM
            ViewFactory.Register<AgendaPage, AgendaViewModel>();
            ViewFactory.Register<RadioPage, RadioViewModel>();
            ViewFactory.Register<NewsPage, NewsViewModel>();
            ViewFactory.Register<SettingsPage, SettingsViewModel>();

            //deeplinks
            ViewFactory.Register<TicDetailPage, TicDetailViewModel>();

            // This view model needs constructor arguments, so a factory resolves both services
            // from the resolver and passes them in.
            ViewFactory.Register<RelatedArticlesPage, RelatedArticlesViewModel>(resolver =>
            {
                var settingsService = resolver.Resolve<IUserSettingsService>();
                var webApiService = resolver.Resolve<IWebApiService>();

                return new RelatedArticlesViewModel(settingsService, webApiService);
            });
        }

        public static IDependencyContainer Bootstrap()
        {
            var containerBuilder = new ContainerBuilder();
            containerBuilder.RegisterModule<Module>();

            _container = containerBuilder.Build();
            _dependencyContainer = new AutofacContainer(_container);
            // Registers the wrapper inside itself so that code resolving IDependencyContainer gets
            // this same instance.
            _dependencyContainer.Register(_dependencyContainer);

            return _dependencyContainer;
        }

        public static void Run()
        {
            Resolver.SetResolver(_dependencyContainer.GetResolver());
        }

        /// <summary>
        /// Adds a registration to the already-built container through ContainerBuilder.Update. This
        /// requires Bootstrap to have run first, otherwise _container is still null.
        /// </summary>
        public static void UpdateInstance(object instance)
        {
            var containerBuilder = new ContainerBuilder();
            containerBuilder.RegisterInstance(instance);
            containerBuilder.Update(_container);
        }

        /// <summary>
        /// Like UpdateInstance, but registers a factory delegate that Autofac calls with the
        /// component context.
        /// </summary>
        public static void UpdateRegistration<T>(Func<IComponentContext, T> @delegate)
        {
            var containerBuilder = new ContainerBuilder();
            containerBuilder.Register(@delegate);
            containerBuilder.Update(_container);
        }
    }

    /// <summary>
    /// Both services are singletons, so the settings object whose PropertyChanged App and the view
    /// models subscribe to is the same instance everywhere.
    /// </summary>
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            //**Services
            builder.RegisterType<UserSettingsService>().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<WebApiService>().AsImplementedInterfaces().SingleInstance();
        }
    }
}
