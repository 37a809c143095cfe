using System.Windows;

namespace ZalteVel.Views.CustomDialogs;

/// <summary>
/// The update dialog: shows where the update the search service asked for has got to. The Set*
/// methods may be called from the update callbacks' threads.
/// </summary>
public partial class DialogWindow : Window
{
    public DialogWindow()
    {
        InitializeComponent();
    }

    public void SetLoadStatus() => SetStatus("发现新版本，正在下载…");

    public void SetDownloadFailed() => SetStatus("更新下载失败，请稍后重试。");

    public void SetInstallStatus() => SetStatus("正在安装…");

    public void SetInstallResult() => SetStatus("更新已安装。");

    private void SetStatus(string text)
    {
        Dispatcher.BeginInvoke(() => StatusText.Text = text);
    }

    private void Close_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
