/*
 * Generic BaseView that exposes a typed BindingContext limited to ViewModelBase.
 */
using CalsaNix.ViewModels;
using XLabs.Forms.Mvvm;

namespace CalsaNix.Pages
{
  public class ViewBase<T> : BaseView where T : ViewModelBase
  {
    public T BindingContext { get; set; }
  }
}
