/*
 * Holds process-wide UI state in a lazily created singleton: the UI thread's dispatcher queue, two
 * native window handles, the current XamlRoot and the AppWindow. Each property is a plain get/set
 * over its field with no checks, so values stay null or IntPtr.Zero until other code assigns them.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using System;

namespace SubtitleTranscription.UIManager
{
    public class UIManager
    {
        private static UIManager instance;

        /// <summary>
        /// 获得单例
        /// </summary>
        public static UIManager GetInstance()
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }

        /// <summary>
        /// UIFunctionImplement tests this for null before enqueuing, so leaving it unset turns its
        /// view-model updates into no-ops.
        /// </summary>
        public DispatcherQueue UIDispatcherQueue { get { return _uiDispatcherQueue; } set { _uiDispatcherQueue = value; } }
        private DispatcherQueue _uiDispatcherQueue;

        public IntPtr MainWindowHandle { get { return mainWindowHandle; } set { mainWindowHandle = value; } }
        private IntPtr mainWindowHandle = IntPtr.Zero;

        public IntPtr ContentDialogHandle { get { return contentDialogHandle; } set { contentDialogHandle = value; } }
        private IntPtr contentDialogHandle = IntPtr.Zero;

        public XamlRoot CurXamlRoot { get { return curXamlRoot; } set { curXamlRoot = value; } }
        private XamlRoot curXamlRoot;

        public AppWindow CurAppWindow { get { return curAppWindow; } set { curAppWindow = value; } }
        private AppWindow curAppWindow;

    }
}
