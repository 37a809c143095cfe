/*
 * Backs the exit-confirmation prompt through one lazily created shared instance. The prompt text
 * is rebuilt on each read from a localized template filled with the device name. Checking or
 * unchecking the box stores the exit-notice setting locally and posts the matching status to the
 * web page under its registered query id, keeping both sides in step. The confirm and cancel
 * commands queue work on the UI thread to close the prompt windows, and confirm then exits the
 * app.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;
using MivoLia.Services;
using MivoLia.PopWindows;
using PcManagerSharedLib;

namespace MivoLia.ViewModels;
public partial class CloseNotifyViewModel : ObservableObject
{
    /// <summary>
    /// The instance is created on the first GetInstance call; Lazy's default mode makes that
    /// creation thread-safe.
    /// </summary>
    private static Lazy<CloseNotifyViewModel> _instance = new Lazy<CloseNotifyViewModel>(() =>
    {
        return new CloseNotifyViewModel();
    });

    public static CloseNotifyViewModel GetInstance()
    {
        return _instance.Value;
    }

    /// <summary>
    /// 关闭提示页内容
    /// </summary>
    private string _closeNotifyContent;

    public string CloseNotifyContent
    {
        get
        {
            // Every read overwrites the backing field, so a value set earlier is discarded; a {0}
            // slot in the template receives the device name.
            string content = ResourcesHelper.MainResources("CloseNotifyPageContent");
            string deviceName = SolleRa.LanviRaBusinessCLRWrapper.GetInstance().GetDeviceName();
            _closeNotifyContent = string.Format(content, deviceName);
            return _closeNotifyContent;
        }
        set
        {
            // Notifies bindings, but the next read rebuilds the text from the template anyway.
            SetProperty(ref _closeNotifyContent, value);
        }
    }

    /// <summary>
    /// 关闭时提示的勾选状态 
    /// </summary>
    private bool _isChecked;
    public bool IsChecked
    {
        get
        { return _isChecked; }
        set
        {
            SetProperty(ref _isChecked, value);
        }
    }

    /// <summary>
    /// 复选框选中事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="event_arg"></param>
    public void CheckBoxChecked(object sender, RoutedEventArgs event_arg)
    {
        // Checking the box turns the exit notice off: Close is stored locally and false is posted
        // to the page.
        LocalSettingsHelper.ExitApplicationNoticeWindow = PcManagerSharedLib.ButtonStatus.Close;
        WebView.Setting.JsSetPageManage.PostButtonStatusResponse("register_exit_warn_btn",
            false,
            WebView.Setting.JsSetCommon.GetInstance().GetRegisterExitWarnBtnQueryId());
    }


    /// <summary>
    /// 复选框未选中事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="event_arg"></param>
    public void CheckBoxUnchecked(object sender, RoutedEventArgs event_arg)
    {
        // Unchecking reverses the checked case: Open is stored and true is posted.
        LocalSettingsHelper.ExitApplicationNoticeWindow = ButtonStatus.Open;
        WebView.Setting.JsSetPageManage.PostButtonStatusResponse("register_exit_warn_btn",
            true,
            WebView.Setting.JsSetCommon.GetInstance().GetRegisterExitWarnBtnQueryId());
    }

    [RelayCommand]
    public void ConfirmToLeave()
    {
        UIDispathHelper.TryEnqueue(() =>
        {
            PopWindow.GetInstance().CloseExitPromptWindows();
            // Runs after the windows are closed inside the same queued action, so the close always
            // comes before the exit.
            App.Current.ExitApp();
        });
    }

    [RelayCommand]
    public void Cancel()
    {
        UIDispathHelper.TryEnqueue(() =>
        {
            PopWindow.GetInstance().CloseExitPromptWindows();
        });
    }
}
