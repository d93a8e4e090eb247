/*
 * View model with no members beyond those inherited from ViewModelBase.
 */
namespace CalsaNix.ViewModels
{
    public class VideoViewModel : ViewModelBase
    {
        public VideoViewModel()
        {

        }
    }
}
