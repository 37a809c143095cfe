/*
 * Keeps one shared registry of stacked popup windows plus a separate centered camera window.
 * ShowWindowTypeA first closes any popup of the same type, sums the heights of the popups left
 * plus a margin to get the new popup's offset from the bottom, and registers its close handler and
 * a timeout callback keyed by type. Popups call back into OnTypeAWindowTimeout and
 * HandleCloseTypeAWindow when their timer fires or the pointer leaves. Removing a popup from the
 * list also drops its type's timeout callback, so that callback cannot run afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Navigation;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Views.Pages;
using Windows.Foundation;
using Windows.Graphics;
using WinRT.Interop;

namespace PcControlCenter.Win
{
    public class WindowInfo
    {
        public PopUpWindowType WindowType { get; set; }
        public string Title { get; set; }

        public SizeInt32 Size { get; set; }

        public int MaxCount { get; set; } = 1;

        /// <summary>
        /// In seconds; the default int.MaxValue means the popup never closes on its own.
        /// </summary>
        public int Timeout { get; set; } = int.MaxValue;

        /// <summary>
        /// Passed to the popup as its mouse detection flag: when true, a timeout while the pointer
        /// is over the popup defers closing until the pointer leaves.
        /// </summary>
        public bool MouseInWindow { get; set; } = true;

        public TypedEventHandler<object, WindowEventArgs> WindowCloseCallback;

        public TypedEventHandler<object, WindowEventArgs> WindowTimeOutCallback;

        /// <summary>
        /// Called with true when a popup times out and closes, or with false when it times out with
        /// the pointer inside; stored per type, so a later popup of the same type replaces it.
        /// </summary>
        public Action<bool> WindowTimeoutCallback { get; internal set; }
    }

    public class WindowManager
    {
        const int kWindowMargin = 20;

        private Dictionary<PopUpWindowType, int> windowMaxCount;
        /// <summary>
        /// At most one timeout callback per popup type; an entry is removed after it runs or when
        /// that type's popup is closed.
        /// </summary>
        private Dictionary<PopUpWindowType, Action<bool>> typeAwindowsTimeoutCallbackDic;
        private static WindowManager instance;
        List<PopupWindowTypeA> popupTypeAWindows;
        Window _cameraWindows;

        private WindowManager()
        {
            if (popupTypeAWindows == null)
            {
                popupTypeAWindows = new List<PopupWindowTypeA>();
            }
            if (typeAwindowsTimeoutCallbackDic == null)
            {
                typeAwindowsTimeoutCallbackDic = new Dictionary<PopUpWindowType, Action<bool>>();
            }
            if (windowMaxCount == null)
            {
                windowMaxCount = new Dictionary<PopUpWindowType, int>();
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static WindowManager Instance
        {
            get
            {
                instance ??= new WindowManager();
                return instance;
            }
        }

        internal void HandleCloseTypeAWindow(PopUpWindowType windowType, int windowId = 0)
        {
            // RemoveAll calls RemoveIf, which closes each matching window as a side effect before
            // the window is dropped from the list; a windowId of 0 matches every popup of the
            // type.
            popupTypeAWindows.RemoveAll(win => RemoveIf(win, windowType, windowId));
        }

        private bool RemoveIf(PopupWindowTypeA window, PopUpWindowType windowType, int windowId)
        {
            if (window.GetWindowType() == windowType)
            {
                if (windowId != 0)
                {
                    if (windowId != window.GetWindowId())
                    {
                        return false;
                    }
                }
                // Not awaited: the window leaves the list at once but actually closes about 100 ms
                // later.
                window.CloseWindowAsync();
                if (typeAwindowsTimeoutCallbackDic.ContainsKey(windowType))
                {
                    typeAwindowsTimeoutCallbackDic.Remove(windowType);
                }
                return true;
            }
            return false;
        }

        internal void OnTypeAWindowTimeout(PopUpWindowType windowType, bool v)
        {
            // The callback is removed after it runs, so a timeout is reported at most once per
            // registration.
            if (typeAwindowsTimeoutCallbackDic.ContainsKey(windowType))
            {
                typeAwindowsTimeoutCallbackDic[windowType]?.Invoke(v);
                typeAwindowsTimeoutCallbackDic.Remove(windowType);
            }
        }

        public int ShowWindowTypeA(WindowInfo windowInfo, Type pageType, object parameter)
        {
            LogHelper.Debug("WindowManager", "ShowWindowTypeA");
            // One popup per type: the existing one is closed first, so it takes no space in the
            // stack measured below.
            HandleCloseTypeAWindow(windowInfo.WindowType);
            int currentHeight = 0;
            // With remaining popups 200 and 150 pixels tall, the new popup sits 220 + 170 = 390
            // pixels above the bottom position.
            foreach (PopupWindowTypeA window in popupTypeAWindows)
            {
                currentHeight += window.GetWindowHeight() + kWindowMargin;
            }
            // An X of 0 makes the popup align itself to the right of the work area.
            var popupWindow = new PopupWindowTypeA(windowInfo.WindowType, pageType, parameter, windowInfo.Size, new PointInt32(0, currentHeight), windowInfo.Timeout, windowInfo.MouseInWindow);
            popupTypeAWindows.Add(popupWindow);
            popupWindow.Title = windowInfo.Title;
            if (windowInfo.WindowCloseCallback != null)
            {
                popupWindow.Closed += windowInfo.WindowCloseCallback;
            }
            if (windowInfo.WindowTimeoutCallback != null)
            {
                typeAwindowsTimeoutCallbackDic[windowInfo.WindowType] = windowInfo.WindowTimeoutCallback;
            }
            popupWindow.Activate();
            return popupWindow.GetWindowId();
        }

        public void ShowCameraWindows()
        {
            // Queued on the UI dispatcher, so _cameraWindows is set only once that work runs, not
            // when this method returns.
            UIDispathHelper.TryEnqueue(() =>
            {
                _cameraWindows = new Window
                {
                    Title = ResourcesHelper.MainResources("AppProductName"),
                };
                var appWindow = _cameraWindows.AppWindow;
                appWindow.SetIcon(@"Assets/NotifyIcon.ico");
                var hWnd = WindowNative.GetWindowHandle(_cameraWindows);
                Win32Helper.EnableWindowRoundCorner(_cameraWindows);
                var windowId = Win32Interop.GetWindowIdFromWindow(hWnd);

                if (appWindow is not null)
                {
                    if (appWindow.Presenter is OverlappedPresenter presenter)
                    {
                        presenter.IsMaximizable = false;
                        presenter.IsResizable = false;
                        presenter.SetBorderAndTitleBar(false, false);
                    }
                    float scale = Win32Helper.GetWindowScaleFactor(_cameraWindows);
                    var display = DisplayArea.Primary;
                    int scr_width = display.WorkArea.Width;
                    int scr_height = display.WorkArea.Height;
                    // Centers a 540 by 420 logical-pixel window: with scale 1.5 on a 1920 by 1040
                    // work area it becomes 810 by 630 at left 555, top 205.
                    int left = (int)((scr_width - 540 * scale) / 2);
                    int top = (int)((scr_height - 420 * scale) / 2);
                    appWindow.MoveAndResize(new RectInt32(left, top, (int)(540 * scale), (int)(420 * scale)));
                }
                CameraPopUpPage cameraPage = new CameraPopUpPage();
                _cameraWindows.Content = cameraPage;

                _cameraWindows.Activate();
            });
        }

        public void CloseCameraWindows()
        {
            // Expects the camera window to exist; afterwards the field stays null until
            // ShowCameraWindows runs again.
            _cameraWindows.Close();
            _cameraWindows= null;
        }

        internal bool HandleQueryWindowType(PopUpWindowType earphone)
        {
            // True while a popup of that type is listed; this turns false as soon as
            // HandleCloseTypeAWindow removes it, even before its delayed close finishes.
            return popupTypeAWindows.Any(p => p.GetWindowType() == earphone);
        }
    }
}
