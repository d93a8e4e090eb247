using CalsaNix.Pages;
using CalsaNix.ViewModels;
using Xamarin.Forms;
using XLabs.Forms.Services;
using XLabs.Platform.Services;

namespace CalsaNix.Services
{
    /// <summary>
    /// Adds modal pushes to the XLabs navigation service; both overloads forward directly to the
    /// same INavigation passed to the base.
    /// </summary>
    public class NavigationService<TViewModel> : XLabs.Forms.Services.NavigationService, ICustomNavigationService
        where TViewModel : ViewModelBase
    {

        /// <summary>
        /// The Navigation
        /// </summary>
        private readonly INavigation _nav;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationService{TViewModel}"/> class.
        /// </summary>
        /// <param name="nav">The nav.</param>
        public NavigationService(INavigation nav) : base(nav)
        {
            // A separate reference is kept because the modal methods call INavigation directly
            // instead of going through the base class.
            _nav = nav;
        }

        #region Public Modals Methods

        /// <summary>
        /// Pushes the modal page asynchronous.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task PushModalAsync(Page page)
        {
            return _nav.PushModalAsync(page);
        }

        /// <summary>
        /// Pushes the modal page asynchronous.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="animated">if set to <c>true</c> [animated].</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task PushModalAsync(Page page, bool animated)
        {
            return _nav.PushModalAsync(page, animated);
        } 

        #endregion

    }
}
