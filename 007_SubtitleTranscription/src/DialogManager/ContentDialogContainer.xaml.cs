/*
 * Drives one owned window that works as a dialog with several states. The constructor takes a
 * dialog type and three callbacks, sets up the window, sizes it, and calls SwitchToNextType.
 * SwitchToNextType reuses the same XAML controls (title, text, checkbox area and two buttons) and
 * resizes the window for each type. The left and right button handlers act on the current type:
 * they run a caller's callback, move to another type or close the window. The subtitle export runs
 * on a worker thread and posts each next state back through the UI dispatcher queue. Types shown
 * here are recorded with ContentDialogManager, and Window_Closed clears them. A flag set by the
 * custom buttons decides whether closing also runs the exit callback.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using PInvoke;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using SubtitleTranscription.ResourcesManager;
using User32 = PInvoke.User32;
using SubtitleTranscription.Utils;
using static PInvoke.User32;
using static SubtitleTranscription.Utils.DllHelper;
using SubtitleTranscription.UIManager;
using Microsoft.UI;
using Windows.Foundation;
using CommunityToolkit.Mvvm.Input;
using WinRT.Interop;
using System.Threading;

namespace SubtitleTranscription.DialogManager
{
    public sealed partial class ContentDialogContainer : Window
    {
        /// <summary>
        /// Shared singleton view model. ExportPath and ControlContentChecked are bound to the
        /// export controls and read both on the UI thread and on the export worker thread.
        /// </summary>
        private ContentDialogViewModel ViewModel { get; set; }

        /// <summary>
        /// Log category passed to every LogHelper.Info call in this class.
        /// </summary>
        private string tag = "ContentDialogContainer";
        /// <summary>
        /// Destination path filled in by the export worker on success, then opened by the left
        /// ("View") button in the SubtitleExportSuccess state; File.Exists returns false while it
        /// is still null.
        /// </summary>
        private string _destFile;
        /// <summary>
        /// State the button handlers switch on; SwitchToNextType updates it before touching any
        /// control.
        /// </summary>
        private ContentDialogManager.ContentDialogType curType;
        /// <summary>
        /// Every type registered with ContentDialogManager through this window, in order; a type
        /// can appear more than once (for example Fail, then Main again after Retry). Each entry is
        /// cleared on close.
        /// </summary>
        private List<ContentDialogManager.ContentDialogType> typeRecord;
        /// <summary>
        /// Native window handle taken once in the constructor and used for owner setup, sizing,
        /// icon loading and hiding.
        /// </summary>
        private IntPtr curHWnd = IntPtr.Zero;
        private AppWindow curAppWindow;
        private System.Action leftBtnAction;
        private System.Action rightBtnAction;
        private System.Action exitBtnAction;

        /// <summary>
        /// True when the coming close was started by one of this window's own buttons or by
        /// SetExitActionInvalidate; Window_Closed then skips exitBtnAction and resets it. When it
        /// is false, as with the system close button, the exit callback runs.
        /// </summary>
        private bool exitFromCustBtn;

        /// <summary>
        /// The three callbacks are stored only. The left and right ones are invoked only for the
        /// warning, exiting and login types, and the exit one only from Window_Closed. Any of them
        /// may be null, because every call site uses ?.Invoke.
        /// </summary>
        public ContentDialogContainer(
            ContentDialogManager.ContentDialogType type, System.Action leftAction,System.Action rightAction,System.Action exitAction ) 
        {
            this.InitializeComponent();
            ViewModel = ContentDialogViewModel.GetInstance();
            // The HWND and the AppWindow looked up from it are needed before any of the Win32 or
            // AppWindow setup below.
            curHWnd = WindowNative.GetWindowHandle(this);
            WindowId myWndId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(curHWnd);
            curAppWindow = AppWindow.GetFromWindowId(myWndId);

            // Writing GWL_HWNDPARENT with the main window handle makes the main window this
            // window's owner in Win32, so the dialog stays above it and goes with it.
            PinvokeHelper.SetWindowLong(curHWnd, (int)LongValueType.GWL_HWNDPARENT, UIManager.UIManager.GetInstance().MainWindowHandle);

            if (curAppWindow != null)
            {
                // The handle is published to UIManager only when the AppWindow lookup succeeded.
                UIManager.UIManager.GetInstance().ContentDialogHandle = curHWnd;

                // The title starts as the enum name. The three login types then replace it with a
                // fixed login title.
                curAppWindow.Title = type.ToString();
                OverlappedPresenter presenter = OverlappedPresenter.CreateForDialog();
                // Every type except the three login types gets a modal presenter. The login types
                // stay non-modal and get their own title and an icon loaded from IconPath.
                if (type != ContentDialogManager.ContentDialogType.MiLoginInfo && 
                    type != ContentDialogManager.ContentDialogType.MiLoginFailed &&
                    type != ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet)
                {
                    presenter.IsModal = true;
                }
                else
                {
                    curAppWindow.Title = AppGlobalConsts.MiLoginInfoTitle;

                    WindowSizeControlHelper.LoadIcon(curHWnd, AppGlobalConsts.IconPath);
                }
                curAppWindow.SetPresenter(presenter);

                // Title bar styling applies only where customization is supported. Content is
                // drawn into the title bar area, and the caption buttons get a transparent
                // background and a mid-gray foreground, ARGB(255,128,128,128), whether the window
                // is active or not.
                if (AppWindowTitleBar.IsCustomizationSupported())
                {
                    curAppWindow.TitleBar.ExtendsContentIntoTitleBar = true;
                    Windows.UI.Color sysBgC = Microsoft.UI.Colors.Transparent;
                    Windows.UI.Color sysFgC = Windows.UI.Color.FromArgb(0xFF,128,128,128);
                    curAppWindow.TitleBar.ButtonBackgroundColor = sysBgC;
                    curAppWindow.TitleBar.ButtonForegroundColor = sysFgC;
                    curAppWindow.TitleBar.ButtonInactiveBackgroundColor = sysBgC;
                    curAppWindow.TitleBar.ButtonInactiveForegroundColor = sysFgC;
                }
            }
            // The callbacks and typeRecord must be set before SwitchToNextType, because that
            // method adds to typeRecord.
            this.leftBtnAction = leftAction;
            this.rightBtnAction = rightAction;
            this.exitBtnAction = exitAction;
            typeRecord = new List<ContentDialogManager.ContentDialogType>();

            // Gives the window its first size, then applies the first state. SwitchToNextType
            // resizes again to the same size through UpdateWindowDetails.
            InitWindowSize(type);
            SwitchToNextType(type);
        }

        /// <summary>
        /// Picks the first window size for a type. Several types share a size: NetworkWarning,
        /// MicroPhoneWarning and MiLoginFailedCauseNet use WarningDialogSize, and MiLoginInfo and
        /// MiLoginFailed use MiLoginInfoSize. The X and Y values are cast to int, so any fractional
        /// part is dropped.
        /// </summary>
        private void InitWindowSize(ContentDialogManager.ContentDialogType type)
        {
            switch (type)
            {
                case ContentDialogManager.ContentDialogType.SubtitleExportMain:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportMainSize.X, (int)AppGlobalConsts.SubtitleExportMainSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExporting:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportingSize.X, (int)AppGlobalConsts.SubtitleExportingSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExportFail:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportFailSize.X, (int)AppGlobalConsts.SubtitleExportFailSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExportSuccess:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportSuccessSize.X, (int)AppGlobalConsts.SubtitleExportSuccessSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.NetworkWarning:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.MicroPhoneWarning:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.ExitingNotice:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.ExitingNoticeSize.X, (int)AppGlobalConsts.ExitingNoticeSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginInfo:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.MiLoginInfoSize.X, (int)AppGlobalConsts.MiLoginInfoSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginFailed:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.MiLoginInfoSize.X, (int)AppGlobalConsts.MiLoginInfoSize.Y);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet:
                    WindowSizeControlHelper.CreateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y);
                    break;

                // A type not listed here gets no size call, and the window keeps whatever size it
                // was created with.
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the window into one dialog state. The method sets control visibility, texts and
        /// button captions from localized resources, then resizes through UpdateWindowDetails. If
        /// the resize call returns true, the type is recorded in typeRecord and with
        /// ContentDialogManager. Text and visibility for controls that a state hides are left as
        /// the previous state set them.
        /// </summary>
        private void SwitchToNextType(ContentDialogManager.ContentDialogType type)
        {
            LogHelper.Info(tag, $"SwitchToNextType,ContentDialogType:{type}");

            curType = type;
            // Stays false for any type not handled below, so that type is neither resized nor
            // recorded.
            bool isChangeWindowSize = false;
            switch (type)
            {
                // The export setup state reloads the saved export folder into the view model each
                // time it is entered, for example after Retry from SubtitleExportFail.
                case ContentDialogManager.ContentDialogType.SubtitleExportMain:
                    ViewModel.ExportPath = LocalSettingsHelper.ExportFilePath;
                    TxtContent.Visibility = Visibility.Collapsed;
                    ControlContent.Visibility = Visibility.Visible;
                    ExportPathZone.Visibility = Visibility.Visible;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("SubtitleContentTitle");
                    SubtitleContentTip.Text = ResourcesManager.ResourcesManager.Resources("SubtitleContentTip");
                    ExportPathTip.Text = ResourcesManager.ResourcesManager.Resources("ExportPath");
                    // The "export audio" checkbox is reset each time this state is shown. Its
                    // value stays as the user left it until SubtitleExportSuccess reads it.
                    ViewModel.ControlContentChecked = false;
                    ControlContentCheck.Content = ResourcesManager.ResourcesManager.Resources("ExportAudio");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("ExportTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportMainSize.X, (int)AppGlobalConsts.SubtitleExportMainSize.Y, true, true);
                    break;
                // The progress state hides the right button and the spacer, so Cancel is the only
                // button the user can press. RightButton_Click also does nothing for this type.
                case ContentDialogManager.ContentDialogType.SubtitleExporting:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("SubtitleContentTitle");
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("Exporting");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportingSize.X, (int)AppGlobalConsts.SubtitleExportingSize.Y, true, true);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExportFail:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("SubtitleContentTitle");
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("ExportFailed");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("RetryTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportFailSize.X, (int)AppGlobalConsts.SubtitleExportFailSize.Y, true, true);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExportSuccess:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("SubtitleContentTitle");
                    // Picks the success message from the checkbox state that was set in
                    // SubtitleExportMain before the export started.
                    TxtContent.Text = ViewModel.ControlContentChecked ? ResourcesManager.ResourcesManager.Resources("ExportSuccessWithAudio") : ResourcesManager.ResourcesManager.Resources("ExportSuccess");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("ViewTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("EnsureTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.SubtitleExportSuccessSize.X, (int)AppGlobalConsts.SubtitleExportSuccessSize.Y, true, true);
                    break;
                // The warning states show only a message and a right-hand Retry button. The title
                // is emptied and its bottom margin set to 0, so no gap is left above the text.
                case ContentDialogManager.ContentDialogType.NetworkWarning:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 0);
                    Title.Text = "";
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("NetErrorTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("RetryTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y, true, false);
                    break;
                case ContentDialogManager.ContentDialogType.MicroPhoneWarning:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 0);
                    Title.Text = "";
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("MicErrorTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("RetryTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y, true, false);
                    break;
                // The exiting notice reuses the checkbox area with the export path row hidden. The
                // checkbox is reset to unchecked and captioned as a "don't notify again" option.
                // The callbacks receive no argument, so callers that need this value have to read
                // it from the shared view model.
                case ContentDialogManager.ContentDialogType.ExitingNotice:
                    TxtContent.Visibility = Visibility.Collapsed;
                    ControlContent.Visibility = Visibility.Visible;
                    ExportPathZone.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("StopCaptureTitle");
                    SubtitleContentTip.Text = ResourcesManager.ResourcesManager.Resources("StopCaptureTip");
                    ViewModel.ControlContentChecked = false;
                    ControlContentCheck.Content = ResourcesManager.ResourcesManager.Resources("NotNoticeTip");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("StopTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.ExitingNoticeSize.X, (int)AppGlobalConsts.ExitingNoticeSize.Y, true, false);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginInfo:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("LoginInfoTitle");
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("LoginInfoContent");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("LoginTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.MiLoginInfoSize.X, (int)AppGlobalConsts.MiLoginInfoSize.Y, true, false);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginFailed:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 15);
                    Title.Text = ResourcesManager.ResourcesManager.Resources("LoginFailedTitle");
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("LoginFailedContent");
                    LeftButton.Content = ResourcesManager.ResourcesManager.Resources("CancelTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("RetryTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.MiLoginInfoSize.X, (int)AppGlobalConsts.MiLoginInfoSize.Y, true, false);
                    break;
                case ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet:
                    TxtContent.Visibility = Visibility.Visible;
                    ControlContent.Visibility = Visibility.Collapsed;
                    Title.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 0);
                    Title.Text = "";
                    TxtContent.Text = ResourcesManager.ResourcesManager.Resources("NetErrorTxt");
                    RightButton.Content = ResourcesManager.ResourcesManager.Resources("RetryTxt");
                    LeftButton.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    RightButton.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    BtnSpan.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;
                    isChangeWindowSize = WindowSizeControlHelper.UpdateWindowDetails(curHWnd, (int)AppGlobalConsts.WarningDialogSize.X, (int)AppGlobalConsts.WarningDialogSize.Y, true, false);
                    break;

                default:
                    break;
            }

            // The record is tied to the resize result: when UpdateWindowDetails returns false, the
            // type is neither kept locally nor registered with ContentDialogManager.
            if (isChangeWindowSize)
            {
                typeRecord.Add(type);

                LogHelper.Info(tag, $"SwitchToNextType,AddDialogRecord:{type}");
                // Registers this window under the type with the manager. Window_Closed later
                // clears it through ClearDialogRecord.
                ContentDialogManager.GetInstance().AddDialogRecord(type,this);
            }

        }

        /// <summary>
        /// Handles the left button for the current state. Each handled state closes the window, and
        /// some first cancel the export, open the exported file or run leftBtnAction. Setting the
        /// flag first keeps Window_Closed from also running the exit callback.
        /// </summary>
        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(tag, $"LeftButton_Click,ContentDialogType{curType}");

            exitFromCustBtn = true;
            switch (curType)
            {
                case ContentDialogManager.ContentDialogType.SubtitleExportMain:
                case ContentDialogManager.ContentDialogType.SubtitleExportFail:
                    this.Close();
                    break;
                // Cancelling a running export asks the business layer to stop it. It then queues a
                // switch to the failed state and turns export back on in the main view model, and
                // closes this window at once.
                case ContentDialogManager.ContentDialogType.SubtitleExporting:
                    InterfaceManager.GetInstance().BusinessFunction.CancleSubtitleExport();
                    UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                    {
                        SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExportFail);
                        MainViewModel.GetInstance().ExportEnable = true;
                    });

                    this.Close();
                    break;
                // Opens the exported file through the shell, so the system's default handler for
                // its type is used. The check is skipped when the path is missing or was never
                // set.
                case ContentDialogManager.ContentDialogType.SubtitleExportSuccess:
                    if (File.Exists(_destFile))
                    {
                        ProcessStartInfo processstart = new ProcessStartInfo();
                        processstart.FileName = _destFile;
                        processstart.UseShellExecute = true;
                        Process.Start(processstart);
                    }
                    this.Close();
                    break;
                // These states hand the left button to the caller's leftBtnAction, which may be
                // null, and then close.
                case ContentDialogManager.ContentDialogType.NetworkWarning:
                case ContentDialogManager.ContentDialogType.MicroPhoneWarning:
                case ContentDialogManager.ContentDialogType.ExitingNotice:
                case ContentDialogManager.ContentDialogType.MiLoginInfo:
                case ContentDialogManager.ContentDialogType.MiLoginFailed:
                case ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet:
                    leftBtnAction?.Invoke();
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        //关闭只是暂时显示隐藏
        private void RightButton_Click(object sender, RoutedEventArgs e)
        {

            // Handles the right button: starts the export, retries, or confirms. In the login
            // states the window is hidden instead of closed, so it can be shown again. The flag is
            // cleared afterwards, so a later system close still runs the exit callback.
            LogHelper.Info(tag, $"RightButton_Click,ContentDialogType{curType}");

            exitFromCustBtn = true;
            switch (curType)
            {
                // Export is turned off in the main view model before the check, so a second export
                // can't start while this one is running. Every path below that ends the export
                // turns it back on through the UI dispatcher.
                case ContentDialogManager.ContentDialogType.SubtitleExportMain:
                    MainViewModel.GetInstance().ExportEnable = false;
                    // When the DLL reports nothing to export, the dialog closes and export is
                    // turned back on, the same as an export that returns kNoNewData.
                    if (DllHelper.CanExportSubtitleFile())
                    {
                        SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExporting);

                        // The export call blocks, so it runs on its own thread. The UI thread is
                        // free to show the SubtitleExporting state, and its Cancel button can
                        // reach CancleSubtitleExport. Control and view model changes are posted
                        // back to the UI dispatcher queue, never made directly from this thread.
                        Thread exportThread = new Thread((ThreadStart)(() =>
                        {
                            // Unmanaged room for 256 UTF-16 characters is handed to the export call to
                            // receive the destination path. The buffer is freed at the end of the
                            // thread on every branch, after the path has been read.
                            IntPtr destHandle = Marshal.AllocHGlobal(256 * sizeof(char));

                            // An empty export folder sends the dialog to the failed state without
                            // calling the exporter.
                            if (!string.IsNullOrEmpty(ViewModel.ExportPath))
                            {
                                var exportResult = InterfaceManager.GetInstance().BusinessFunction.SubtitleExport(ViewModel.ExportPath, ViewModel.ControlContentChecked, destHandle);

                                switch (exportResult)
                                {
                                    case DllHelper.ExportResult.kSuccess:
                                        LogHelper.Info(tag, $"ExportResult.kSuccess");
                                        // The path is copied out of the unmanaged buffer here,
                                        // before it is freed at the end of the thread, and is
                                        // stored for the View button.
                                        _destFile = Marshal.PtrToStringUni(destHandle);
                                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                                        {
                                            SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExportSuccess);
                                            MainViewModel.GetInstance().ExportEnable = true;
                                        });
                                        break;
                                    case DllHelper.ExportResult.kFailed:
                                        LogHelper.Info(tag, $"ExportResult.kFailed");
                                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                                        {
                                            SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExportFail);
                                            MainViewModel.GetInstance().ExportEnable = true;
                                        });
                                        break;
                                    // No new data closes the dialog instead of showing a result
                                    // state.
                                    case DllHelper.ExportResult.kNoNewData:
                                        LogHelper.Info(tag, $"ExportResult.kNoNewData");
                                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                                        {
                                            this.Close();
                                            MainViewModel.GetInstance().ExportEnable = true;
                                        });
                                        break;
                                    // On cancel only the export switch is restored. The state
                                    // change and the close were already queued by
                                    // LeftButton_Click.
                                    case DllHelper.ExportResult.kCancel:
                                        LogHelper.Info(tag, $"ExportResult.kCancel");
                                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                                        {
                                            MainViewModel.GetInstance().ExportEnable = true;
                                        });
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // An empty export folder leads to the same failed state as
                                // kFailed.
                                UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                                {
                                    SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExportFail);
                                    MainViewModel.GetInstance().ExportEnable = true;
                                });
                            }

                            // Freed after every branch. Only the kSuccess branch reads the buffer,
                            // and it does so on this thread before this point.
                            Marshal.FreeHGlobal(destHandle);

                        }));
                        exportThread.Start();
                    }
                    else
                    {
                        // The log message mirrors the kNoNewData result, because this branch
                        // handles the same "nothing to export" case before any thread starts.
                        LogHelper.Info(tag, $"ExportResult.kNoNewData");
                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                        {
                            this.Close();
                            MainViewModel.GetInstance().ExportEnable = true;
                        });
                    }
                    break;
                // Retry returns to the setup state, which reloads the export folder and resets the
                // audio checkbox before the user exports again.
                case ContentDialogManager.ContentDialogType.SubtitleExportFail:
                    SwitchToNextType(ContentDialogManager.ContentDialogType.SubtitleExportMain);
                    break;
                case ContentDialogManager.ContentDialogType.SubtitleExportSuccess:
                    this.Close();
                    break;
                case ContentDialogManager.ContentDialogType.NetworkWarning:
                case ContentDialogManager.ContentDialogType.MicroPhoneWarning:
                case ContentDialogManager.ContentDialogType.ExitingNotice:
                    rightBtnAction?.Invoke();
                    this.Close();
                    break;
                // The login states run the caller's action and then only hide the window, so this
                // instance and its recorded types stay alive. The flag is turned off again because
                // no close follows.
                case ContentDialogManager.ContentDialogType.MiLoginInfo:
                case ContentDialogManager.ContentDialogType.MiLoginFailed:
                case ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet:
                    rightBtnAction?.Invoke();
                    User32.ShowWindow(curHWnd, User32.WindowShowStyle.SW_HIDE);
                    exitFromCustBtn = false;
                    break;
                // Unreachable in normal use, because SubtitleExporting collapses the right button.
                case ContentDialogManager.ContentDialogType.SubtitleExporting:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Runs on every close. It first removes every type this window registered with
        /// ContentDialogManager, duplicates included, and then decides whether the close counts as
        /// an exit. It counts only when neither a custom button nor SetExitActionInvalidate set the
        /// flag.
        /// </summary>
        private void Window_Closed(object sender, WindowEventArgs args)
        {
            foreach(var type in typeRecord)
            {
                ContentDialogManager.GetInstance().ClearDialogRecord(type, true);

            }
            typeRecord.Clear();
            // The flag is consumed here, so each button or invalidate call suppresses the exit
            // callback for just one close.
            if (exitFromCustBtn)
            {
                exitFromCustBtn = false;
                return;
            }

            LogHelper.Info(tag, $"ExitButton_Click,ContentDialogType{curType}");

            // Reached for a close the window did not start itself, such as the caption close
            // button.
            this.exitBtnAction?.Invoke();
        }

        /// <summary>
        /// Returns the HWND captured in the constructor. It does not change when the window is
        /// hidden and shown again.
        /// </summary>
        public IntPtr GetCurHandle() { return curHWnd; }
        /// <summary>
        /// Lets other code close this window without running exitBtnAction. It sets the flag that
        /// Window_Closed checks and resets on the next close.
        /// </summary>
        public void SetExitActionInvalidate()
        {
            exitFromCustBtn = true;
        }


    }
}
