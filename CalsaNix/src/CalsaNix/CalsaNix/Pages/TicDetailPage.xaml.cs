using System;
using System.Runtime.CompilerServices;
using CalsaNix.ViewModels;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public partial class TicDetailPage : ContentPage
  {
    private readonly Int32 _id;
    private Boolean _firstLaunch = true;

    public TicDetailPage(Int32 id)
    {
      InitializeComponent();
      // Registered in the constructor, before OnAppearing starts any loading.
      Helpers.PageHelper.RegisterAlertService(this);
      _id = id;
      // An empty title is shown on the back button of pages pushed on top of this one.
      NavigationPage.SetBackButtonTitle(this, string.Empty);
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }

    private TicDetailViewModel DataContext
    {
      get { return BindingContext as TicDetailViewModel; }
    }

    protected override async void OnAppearing()
    {
      base.OnAppearing();
      // Data loads only once; returning from a pushed page keeps what was loaded.
      if (!_firstLaunch) return;
      DataContext.IsBusy = true;
      // IsBusy is set on the view model, not on the page.
      await DataContext.LoadData(_id);
      DataContext.IsBusy = false;
      _firstLaunch = false;

      // This reads TicModel, so it must follow LoadData. Visibility is copied once, and later
      // changes to TicModel do not update these buttons.
      LiveButtonIsVisible = DataContext.TicModel.IsLive;
      OnDemandButtonIsVisible = DataContext.TicModel.HasOnDemand;
      RelatedArticlesButtonIsVisible = DataContext.TicModel.HasArticles;
    }

    #region Bindable properties

    /// <summary>
    ///     Backing Store for <see cref="LiveButtonIsVisible" />.
    /// </summary>
    public static readonly BindableProperty LiveButtonIsVisibleProperty =
      BindableProperty.Create<TicDetailPage, Boolean>(
        p => p.LiveButtonIsVisible, false);

    /// <summary>
    ///   Gets or sets a value indicating whether LiveButtonIsVisible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if LiveButtonIsVisible; otherwise, <c>false</c>.
    /// </value>
    public Boolean LiveButtonIsVisible
    {
      // All three properties default to false, so the buttons stay hidden until the first load has
      // finished.
      get { return (Boolean) GetValue(LiveButtonIsVisibleProperty); }
      set { SetValue(LiveButtonIsVisibleProperty, value); }
    }

    /// <summary>
    ///     Backing Store for <see cref="OnDemandButtonIsVisible" />.
    /// </summary>
    public static readonly BindableProperty OnDemandButtonIsVisibleProperty =
      BindableProperty.Create<TicDetailPage, Boolean>(
        p => p.OnDemandButtonIsVisible, false);

    /// <summary>
    ///   Gets or sets a value indicating whether OnDemandButtonIsVisible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if OnDemandButtonIsVisible; otherwise, <c>false</c>.
    /// </value>
    public Boolean OnDemandButtonIsVisible
    {
      get { return (Boolean) GetValue(OnDemandButtonIsVisibleProperty); }
      set { SetValue(OnDemandButtonIsVisibleProperty, value); }
    }

    /// <summary>
    ///     Backing Store for <see cref="RelatedArticlesButtonIsVisible" />.
    /// </summary>
    public static readonly BindableProperty RelatedArticlesButtonIsVisibleProperty =
      BindableProperty.Create<TicDetailPage, Boolean>(
        p => p.RelatedArticlesButtonIsVisible, false);

    /// <summary>
    ///   Gets or sets a value indicating whether RelatedArticlesButtonIsVisible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if RelatedArticlesButtonIsVisible; otherwise, <c>false</c>.
    /// </value>
    public Boolean RelatedArticlesButtonIsVisible
    {
      get { return (Boolean) GetValue(RelatedArticlesButtonIsVisibleProperty); }
      set { SetValue(RelatedArticlesButtonIsVisibleProperty, value); }
    }

    #endregion
  }
}
