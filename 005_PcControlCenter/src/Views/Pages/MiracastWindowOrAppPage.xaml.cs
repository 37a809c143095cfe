/*
 * Shows the Miracast window or app picker for an injected view model and switches between the
 * Normal and NoWindows visual states, depending on whether the view model's collection has items.
 * The state is set once in the constructor and again on each collection change. Cleanup runs
 * either on Unloaded or through ClearResource. ClearResource detaches the Unloaded handler first,
 * then uses the same teardown: stop bindings, unhook, empty and drop the collection, clear the
 * Miracast window service, and dispose the view model.
 */
using System.Collections.Specialized;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.ViewModels;

namespace PcControlCenter.Views.Pages;

public sealed partial class MiracastWindowOrAppPage : Page
{
    private MiracastWindowModeViewModel _miracastWindowModeViewModel;

    public MiracastWindowOrAppPage(MiracastWindowModeViewModel miracastWindowModeViewModel)
    {
        InitializeComponent();
        _miracastWindowModeViewModel = miracastWindowModeViewModel;
        DataContext = _miracastWindowModeViewModel;
        _miracastWindowModeViewModel.MiracastModeCollection.CollectionChanged += OnWindowsCollectionChanged;
        Unloaded += OnPageUnloaded;
        // CollectionChanged reports only later changes, so the starting state is set here from the
        // current count.
        ChangeVisualState();
    }

    private void OnWindowsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ChangeVisualState();
    }

    private void ChangeVisualState()
    {
        if (_miracastWindowModeViewModel.MiracastModeCollection.Count > 0)
        {
            VisualStateManager.GoToState(this, nameof(Normal), true);
        }
        else
        {
            VisualStateManager.GoToState(this, nameof(NoWindows), true);
        }
    }

    private void ClearCollectionAndBindings()
    {
        // Tracking stops first so that emptying and nulling the collection below does not push
        // updates into bound controls.
        Bindings.StopTracking();
        // The handler is removed before Clear, so the Reset event it raises does not call
        // ChangeVisualState.
        _miracastWindowModeViewModel.MiracastModeCollection.CollectionChanged -= OnWindowsCollectionChanged;
        _miracastWindowModeViewModel.MiracastModeCollection.Clear();
        _miracastWindowModeViewModel.MiracastModeCollection = null;
        var windowService = IocHelper.Services.GetService<IMiracastWindowService>();
        windowService.ClearWindow();

        _miracastWindowModeViewModel.Dispose();
        _miracastWindowModeViewModel = null;
    }

    public void ClearResource()
    {
        // Detaching Unloaded first means a later unload does not repeat the teardown on the
        // already nulled view model.
        Unloaded -= OnPageUnloaded;
        ClearCollectionAndBindings();
    }

    private void OnPageUnloaded(object sender, RoutedEventArgs e)
    {
        ClearCollectionAndBindings();
    }
}
