using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using PcClipboard.Helper;
using PcClipboard.ViewModels;
using PcCSharpIPC;
using PcCSharpIPC.IPCDataProtocol;

namespace PcClipboard;

/// <summary>
/// Started by PcControlCenter as PcClipboard.exe "{visible} {trayIconVisible}". Connects to PcControlCenter's pipe,
/// whose business service carries every action of the window, and serves the calls PcControlCenter makes back.
/// </summary>
public partial class App : Application, IPcClipboardUIService
{
    public static MainViewModel MainViewModel { get; } = new MainViewModel();

    public static NotifyIconViewModel NotifyViewModel { get; } = new NotifyIconViewModel();

    public static IPcClipboardBusinessService PcClipboardBusinessService { get; private set; }

    /// <summary>
    /// The pipe PcControlCenter serves in this Windows session.
    /// </summary>
    private static string PipeName => $"clipboard-ipc-pipe-{Process.GetCurrentProcess().SessionId}";

    private readonly IPCClient client = new IPCClient();

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        client.RegisterService<IPcClipboardUIService>(this);
        client.PipeException = ex => LogHelper.Error(nameof(App), "PipeException: " + ex.Message);
        // PcControlCenter restarted: it serves the pipe again and this process is kept, so connect again.
        client.PipeDisConntected = () => _ = ConnectAsync();
        PcClipboardBusinessService = client.GetService<IPcClipboardBusinessService>();
        _ = ConnectAsync();
    }

    private async Task ConnectAsync()
    {
        LogHelper.Info(nameof(App), "Connecting to " + PipeName);
        await client.ConnectAsync(PipeName);
        LogHelper.Info(nameof(App), "Connected");
    }

    /// <summary>
    /// Shows or hides the tray icon as NotifyViewModel.IconVisible says.
    /// </summary>
    public static void SetTrayIconVisible()
    {
        Current.Dispatcher.Invoke(() =>
        {
            if (Current.MainWindow is MainWindow window)
            {
                window.trayControl.Visibility = NotifyViewModel.IconVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        });
    }

    #region IPcClipboardUIService

    public void OnShowClipboardWindow()
    {
        NotifyViewModel.ShowWindowCommand.Execute(null);
    }

    public void OnThumbnailDataList(List<ThumbnailData> list)
    {
        MainViewModel.RefreshDataList(list);
    }

    public void OnPasting()
    {
        MainViewModel.IsPasting = true;
    }

    public void OnCloseSyncDialog()
    {
        MainViewModel.IsPasting = false;
    }

    public void OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorType err_type)
    {
        LogHelper.Info(nameof(App), $"OnClipboardSyncRequestResult seq_id:{seq_id},device_id:{device_id},err_type:{err_type}");
        MainViewModel.IsPasting = false;
    }

    public void OnVisibleChanged(bool visible)
    {
        NotifyViewModel.IconVisible = visible;
        SetTrayIconVisible();
    }

    #endregion
}
