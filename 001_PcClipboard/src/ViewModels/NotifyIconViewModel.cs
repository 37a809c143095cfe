/*
 * Backs the tray icon: its tooltip, visibility and image, plus commands to show, hide or toggle
 * the clipboard window, open client settings and shut down the application. MainViewModel writes
 * ToolTipText through App.NotifyViewModel whenever its record count changes, and ClickCommand
 * reads App.MainViewModel.IsPasting to ignore clicks during a paste.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PcClipboard.Helper;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PcClipboard.ViewModels
{
    public class NotifyIconViewModel : ObservableObject
    {
        string _toolTipText;
        public string ToolTipText
        {
            get => _toolTipText;
            set => SetProperty(ref _toolTipText, value);
        }

        bool _iconVisible;
        public bool IconVisible
        {
            get => _iconVisible;
            set => SetProperty(ref _iconVisible, value);
        }

        ImageSource iconSource;
        public ImageSource IconSource
        {
            get => iconSource;
            set => SetProperty(ref iconSource, value);
        }

        public NotifyIconViewModel()
        {
            ToolTipText = Properties.Resources.TipNoData;
            // GetCommandLineArgs puts the executable path first, so args[2] is the second user
            // argument. When that argument parses as a boolean, it sets the initial visibility
            // through the field, which raises no notification.
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 2 && Boolean.TryParse(args[2], out bool iconVisible))
            {
                _iconVisible = iconVisible;
            }
        }

        #region Command

        // 显示剪贴板窗体
        public ICommand ShowWindowCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ShowWindow(true);
                });
            }
        }
        /// <summary>
        /// Runs on the UI thread and creates a MainWindow when none is set. It restores a minimised
        /// window and keeps it topmost. It activates the window only when active is true, which
        /// ShowWindowCommand passes and ClickCommand does not.
        /// </summary>
        void ShowWindow(bool active = false)
        {
            LogHelper.Info(nameof(NotifyIconViewModel), "ShowWindow - MainWindow", nameof(ShowWindow), 55);
            Application.Current.Dispatcher.Invoke(() =>
            {
                var window = Application.Current.MainWindow;
                if (window == null)
                {
                    window = new MainWindow();
                }

                if (window.WindowState == WindowState.Minimized)
                {
                    window.WindowState = WindowState.Normal;
                }

                window.Topmost = true;
                window.Visibility = Visibility.Visible;
                window.Show();

                var count = VisualTreeHelper.GetChildrenCount(window);
                LogHelper.Info(nameof(NotifyIconViewModel), $"ShowWindow - GetChildrenCount:{count}", nameof(ShowWindow), 71);
                // A count of zero means the shown window has no visual child yet.
                if (count == 0)
                {
                    // 强制刷新布局
                    window.Height = window.Height + 1;
                    window.Height = window.Height - 1;
                    LogHelper.Info("MainWindow", $"After forcing layout update, Visual children count: {VisualTreeHelper.GetChildrenCount(window)}", nameof(ShowWindow), 76);
                }

                if (active)
                {
                    window.Activate();
                }
            });
        }

        // 隐藏剪贴板窗体
        public ICommand HideWindowCommand
        {
            get
            {
                return new RelayCommand(HideWindow);
            }
        }

        /// <summary>
        /// Does nothing when there is no application or main window.
        /// </summary>
        void HideWindow()
        {
            Application.Current?.MainWindow?.Hide();
        }

        // 退出应用程序
        public ICommand ExitAppCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Application.Current.Shutdown();
                });
            }
        }

        public ICommand OpenSettingsCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    App.PcClipboardBusinessService?.HandleOpenClientSettings();
                });
            }
        }

        // 双击处理
        public ICommand ClickCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Toggles the window by its Visibility. It does nothing while a paste is in
                    // progress or when no main window exists.
                    var window = Application.Current?.MainWindow;
                    if (window == null || App.MainViewModel.IsPasting)
                    {
                        return;
                    }

                    // 根据窗体可见状态显示或隐藏窗体
                    if (window.Visibility == Visibility.Visible)
                    {
                        HideWindow();
                    }
                    else
                    {
                        ShowWindow();
                    }
                });
            }
        }

        #endregion
    }
}
