/*
 * XLabs navigation service extended with modal page pushes, optionally without animation.
 */
using System.Threading.Tasks;

using XLabs.Platform.Services;

using Xamarin.Forms;

namespace CalsaNix.Services
{
    public interface ICustomNavigationService : INavigationService
    {
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
    }
}
