/*
 * Common base for the app's view models, adding a refresh flag and refresh command on top of the
 * XLabs view model.
 */
using System.Windows.Input;
using Xamarin.Forms;
using XLabs.Forms.Mvvm;
using XLabs.Ioc;
using XLabs.Platform.Services;

namespace CalsaNix.ViewModels
{
    public abstract class ViewModelBase : ViewModel    
    {
        private bool _isRefreshing;

        protected ViewModelBase() {
            // The command calls Refresh, which does nothing unless a subclass overrides it.
            RefreshCommand = new Command(Refresh);
        }

        public ICommand RefreshCommand { get; protected set; }

        protected virtual void Refresh(){} 

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set {
                _isRefreshing = value;
                NotifyPropertyChanged("IsRefreshing");
            }
        }


    }
}
