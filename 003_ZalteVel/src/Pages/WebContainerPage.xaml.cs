/*
 * Hosts a WebView2 control that is set up once, when the page first loads. Setup creates a browser
 * environment with a per-app user data folder under local app data and with draggable regions
 * enabled. It then hands the ready CoreWebView2 to the web view service and updates the main
 * window title. After setup, the page trims the process working set and moves focus to the
 * control.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Web.WebView2.Core;
using Windows.UI.WebUI;
using ZalteVel.Helper;
using ZalteVelSharedLib;

namespace ZalteVel.Pages;

/// <summary>
/// WebContainerPage.xaml 的交互逻辑
/// </summary>
public partial class WebContainerPage : Page
{
    /// <summary>
    /// Stops setup from running again when Loaded fires a second time, such as when the page is
    /// shown again.
    /// </summary>
    private bool _isWebViewInited = false;
    public WebContainerPage()
    {
        InitializeComponent();
        Loaded += Page_Loaded;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await InitializeWebView2Async();
        MemoryCracker.ForceShrinkWsSize();
        WV2.Focus();
    }

    public async Task InitializeWebView2Async()
    {
        if (_isWebViewInited)
        {
            return;
        }
        var localAppPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // 允许窗口响应子元素css app-region: drag
        var webViewAreaLayout = "--enable-features=\"msWebView2EnableDraggableRegions\"";
        var option = new CoreWebView2EnvironmentOptions(null, null, null, false, null)
        {
            AdditionalBrowserArguments = webViewAreaLayout,
        };
        // User data goes to LocalApplicationData\MI\<AppName>; a null first argument lets WebView2
        // use the installed runtime.
        var env = await CoreWebView2Environment.CreateAsync(null, localAppPath + "\\MI\\" + AppConsts.AppName, option);
        await WV2.EnsureCoreWebView2Async(env);
        IocHelper.Services?.GetService<Services.UI.Interface.IWebViewService>()?.Init(WV2.CoreWebView2);

        App.Current.MainWindow.Title = MainHelper.GetMainWindowTitle();
        // The flag is set only after every await has completed, so a failed setup leaves it false
        // and a later load tries again.
        _isWebViewInited = true;

    }
}
