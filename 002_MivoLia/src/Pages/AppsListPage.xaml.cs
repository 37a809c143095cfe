/*
 * Shows a list of apps split into groups, with one navigation link per group and a marker
 * rectangle that acts as a custom scrollbar. InitSource builds the links and a running table of
 * group bottom offsets before the XAML loads. Once loaded, the ListView's inner ScrollViewer
 * drives both the marker position and which link is highlighted. Pressing the marker starts a drag
 * that page-level pointer moves turn into scroll offsets. Clicking an app hands its id and name to
 * the settings bridge and closes the pop-up window.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.WinUI.UI;
using PcManagerSharedLib;
using PInvoke;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System.Collections.Generic;
using System.Windows.Input;
using MivoLia.PopWindows;
using MivoLia.ViewModels;
using MivoLia.WebView.Setting;
using Thickness = Microsoft.UI.Xaml.Thickness;

namespace MivoLia.Pages;

public sealed partial class AppsListPage : Page
{
    private readonly int _navigationRecHeight = 248;
    private List<AppNavigationModel> _hyperlinkButtons = new();
    private Dictionary<string, int> _hyperlinkIndex = new();
    /// <summary>
    /// Running totals: entry i is the bottom offset of group i, measured from the top of the list.
    /// </summary>
    private List<int> _appGroupHeight = new();
    private int _titleHeight = 33;
    private int _perItemHeight = 30;
    private AppNavigationModel _preNavigatedModel;
    private AppsListViewModel _vm;
    private ScrollViewer _appScrollViewer;
    private bool _dragScrollBar;
    private POINT _startDragPoint;
    private double _scrolledHeight;
    private nint _wnd;
    /// <summary>
    /// InitSource must run first so that _vm and _hyperlinkButtons exist before they are bound.
    /// </summary>
    public AppsListPage(List<AppModel> apps,nint wnd)
    {
        _wnd = wnd;
        InitSource(apps);
        this.InitializeComponent();
        DataContext = _vm;
        AppsNavigationRegion.ItemsSource = _hyperlinkButtons;
        Loaded += AppsListPage_Loaded;
        
    }

    private void AppsListPage_Loaded(object sender, RoutedEventArgs e)
    {
        // The ScrollViewer sits inside the ListView template, so it can only be found once the
        // page has loaded.
        _appScrollViewer = GetScrollViewer(AppListView);
        if (_appScrollViewer != null)
        {
            _appScrollViewer.ViewChanged += ScrollViewer_ViewChanged;
        }
    }

    /// <summary>
    /// Searches _appGroupHeight for the group whose range [previous bottom, own bottom] contains
    /// targetHeight, then moves the highlight from the last link to that group's link. If no range
    /// matches, the highlight stays where it was.
    /// </summary>
    private void RefreshNavigation(double targetHeight)
    {
        int l = 0;
        int r = _appGroupHeight.Count - 1;
        int idx = (l + r) / 2;
        while (l <= r)
        {
            var cur = _appGroupHeight[idx];
            // The first group starts at the top.
            var pre = idx - 1 < 0 ? 0 : _appGroupHeight[idx - 1];
            if (cur >= targetHeight && pre <= targetHeight)
            {
                _preNavigatedModel.Navigated = false;
                _hyperlinkButtons[idx].Navigated = true;
                _preNavigatedModel = _hyperlinkButtons[idx];
                break;
            }

            // The bounds move one step at a time, not to the midpoint, so the search narrows
            // gradually.
            if (cur > targetHeight)
                r--;
            else
                l++;
            idx = (l + r) / 2;
        }
    }
    private void ScrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
    {
        ScrollViewer scrollViewer = (ScrollViewer)sender;
        var scrollPosition = scrollViewer.VerticalOffset;
        var sH = scrollViewer.ScrollableHeight;
        // rate is 0..1 of the scrollable range. The marker moves within the 248px track; with
        // nothing to scroll it stays at the top.
        var rate = sH > 0 ? scrollPosition / sH : 0;
        AppScrollRectangle.Margin = new Thickness(0, _navigationRecHeight * rate, 0, 0);
        
        // The offset is compared against the same pixel sums that InitSource computed, so the
        // highlight only matches when the rows really are 33 and 30 pixels tall.
        RefreshNavigation(scrollPosition);
    }
    /// <summary>
    /// Depth-first search that returns the first ScrollViewer found, or null.
    /// </summary>
    private ScrollViewer GetScrollViewer(DependencyObject depObj)
    {
        if (depObj is ScrollViewer viewer)
            return viewer as ScrollViewer;
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);

            var result = GetScrollViewer(child);
            if (result != null)
                return result;
        }

        return null;
    }
    private void InitSource(List<AppModel> apps)
    {

        _vm = AppsListViewModel.GetInstance(apps);
        int idx = 0;
        foreach(var aGroup in _vm.AppsList)
        {
            var hlName = aGroup.Key.ToString();
            // Group keys that print the same share one entry, which points at the later group.
            _hyperlinkIndex[hlName] = idx;
            _hyperlinkButtons.Add(new AppNavigationModel
                {
                    Display = hlName,
                    NavigationCommand = new RelayCommand(() =>
                    {
                        // Scrolls smoothly so the group's first app sits at the top, with an extra
                        // vertical adjustment of -30.
                        AppListView.SmoothScrollIntoViewWithItemAsync(_vm.AppsList[_hyperlinkIndex[hlName]][0],ScrollItemPlacement.Top,false,true,0,-30);
                    })});
            var per = idx > 0 ? _appGroupHeight[idx - 1] : 0;
            // Example: groups of 2 and 3 apps give 2*30+33=93, then 93+3*30+33=216.
            var cur = aGroup.Count * _perItemHeight + _titleHeight;
            _appGroupHeight.Add(cur+per);
            idx++;
        }

        // The first link starts highlighted, so RefreshNavigation always has a previous model to
        // clear.
        _preNavigatedModel = _hyperlinkButtons[0];
        _preNavigatedModel.Navigated = true;
        LogHelper.Debug("appslistpage",$"InitSource,buttons:{_hyperlinkButtons.Count},links:{_hyperlinkIndex.Count}");
    }

    private void ExitBtn_Click(object sender, RoutedEventArgs e)
    {
        PopWindow.GetInstance().CloseAppsListWindow();
    }

    private void AppListView_ItemClick(object sender, Microsoft.UI.Xaml.Controls.ItemClickEventArgs e)
    {
        LogHelper.Debug("appslistpage", "AppListView_ItemClick");
        var model = (AppModel)e.ClickedItem;
        JsSetCommon.GetInstance().ModifyRegFunctionKeyChange(model.AppId, model.AppName);
        PopWindow.GetInstance().CloseAppsListWindow();
    }

    private void AppScrollRectangle_PointerPressed(object sender, PointerRoutedEventArgs e)
    {
        LogHelper.Debug("appslistpage", "AppScrollRectangle_PointerPressed");
        _dragScrollBar = true;
        // Screen coordinates, so they match later GetCursorPos calls and GetWindowRect.
        _startDragPoint = PInvoke.User32.GetCursorPos();
        _scrolledHeight = _appScrollViewer.VerticalOffset;
    }

    private void Page_PointerMoved(object sender, PointerRoutedEventArgs e)
    {
        if (_dragScrollBar)
        {
            POINT pnt = PInvoke.User32.GetCursorPos();
            // The drag distance is scaled against the 248px track. Example: dragging 124px down
            // with a scrollable height of 1000, starting from offset 0, scrolls to 500.
            var rate = (pnt.y - _startDragPoint.y)/ (_navigationRecHeight * 1.0);
            _appScrollViewer.ScrollToVerticalOffset(rate * _appScrollViewer.ScrollableHeight + _scrolledHeight);
            RECT rct;
            PInvoke.User32.GetWindowRect(_wnd, out rct);
            // The drag ends once the cursor leaves the window rectangle.
            if (rct.right < pnt.x || rct.bottom < pnt.y || rct.left > pnt.x || rct.top > pnt.y)
            {
                _dragScrollBar = false;
            }
            if (e.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse)
            {
                // For a mouse, releasing the left button also ends the drag.
                if(!e.GetCurrentPoint(sender as UIElement).Properties.IsLeftButtonPressed)
                    _dragScrollBar=false;
            }
        }
    }
}
