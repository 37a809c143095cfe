using System.Windows;
using System.Windows.Interop;
using Microsoft.Extensions.DependencyInjection;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Pages;
using ZalteVel.Services.Business.Interface;

namespace ZalteVel;

public partial class MainWindow : Window
{
    private const int WM_COPYDATA = 0x004A;

    public MainWindow()
    {
        InitializeComponent();
        // A second instance and the main program find this window by its title.
        Title = MainHelper.GetMainWindowTitle();
        // The debug switch UnitTestMark shows the native test page instead of the web page.
        MainFrame.Navigate(LocalSettingsHelper.UnitTestMark == DebugSwitchState.On ? new UnitTestPage() : new WebContainerPage());
        SourceInitialized += (_, _) => HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
    }

    /// <summary>
    /// WM_COPYDATA from a second instance (show the window, search) and from the main program's
    /// search settings page (the new value is in the registry or in the message).
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg != WM_COPYDATA)
        {
            return IntPtr.Zero;
        }
        handled = true;
        int id = (int)wParam;
        var searchService = IocHelper.Services?.GetService<ISearchService>();
        if (id == MainHelper.kCopyDataSearchFileOpenWindowMsgID || id == MainHelper.kCopyDataSearchFileSearchMsgID)
        {
            Show();
            MainHelper.ShowMainWindow();
            if (id == MainHelper.kCopyDataSearchFileSearchMsgID)
            {
                var helper = MainHelper.GetInstance();
                var query = MainHelper.GetMsgFromIntptr(lParam);
                // Until the page has registered for intents, the query waits for it like a command-line one.
                if (RegisterID.RegisterIntentId < 0)
                    helper.Args.SearchQuery = query;
                else
                    helper.FileSearchForce(query);
            }
        }
        else if (id == MainHelper.kCopyDataSearchFileFolderMsgID)
            searchService?.OnSearchPathUpdate(lParam);
        else if (id == MainHelper.kCopyDataAiSearchSwitchMsgID)
            searchService?.OnAiSearchSwitchUpdate(lParam);
        else if (id == MainHelper.kCopyDataAiIndexPathMsgID)
            searchService?.OnAiIndexPathUpdate(lParam);
        else if (id == MainHelper.kCopyDataTimeOfCreateIndexMsgID)
            searchService?.OnTimeOfCreateIndexUpdate(lParam);
        return new IntPtr(1);
    }
}
