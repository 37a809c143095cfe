/*
 * Wraps Win32 and WinRT window plumbing for a WinUI desktop window: it gives the current thread a
 * dispatcher queue, applies a Mica or Acrylic system backdrop, sizes and places the window in
 * DPI-scaled pixels, sets its icons and subclasses its window procedure. SetBackdrop first ensures
 * a dispatcher queue through WindowsSystemDispatcherQueueHelper. It then builds a backdrop
 * controller and configuration and hands them back through ref parameters that the caller keeps.
 * The size helpers share static state: SetMaxSize stores drag limits and UpdateWindowDetails
 * stores the monitor size in AppGlobalConsts, and WndProc reads both once RegisterWindowMinMax has
 * swapped it in for the main window's procedure.
 */
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Windowing;
using PInvoke;
using System;
using System.Runtime.InteropServices;
using Windows.System;
using WinRT;

namespace SubtitleTranscription.Utils;

#region WindowsSystemDispatcherQueueHelper

/// <summary>
/// WindowsSystemDispatcherQueueHelper
/// </summary>
public class WindowsSystemDispatcherQueueHelper
{
    /// <summary>
    /// Sequential layout keeps the three ints in the order the native options struct expects, so
    /// the struct can be passed by value to CreateDispatcherQueueController.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct DispatcherQueueOptions
    {
        /// <summary>
        /// Must hold the struct's own byte size, 12 for three ints, which is filled in from
        /// Marshal.SizeOf before the call.
        /// </summary>
        internal int dwSize;
        internal int threadType;
        internal int apartmentType;
    }

    [DllImport("CoreMessaging.dll")]
    private static unsafe extern int CreateDispatcherQueueController(DispatcherQueueOptions options, IntPtr* instance);

    /// <summary>
    /// Handle of the controller created by this instance. Zero means none has been created yet, and
    /// a non-zero value stops a second creation on later calls to the same instance.
    /// </summary>
    IntPtr m_dispatcherQueueController = IntPtr.Zero;
    public unsafe void EnsureWindowsSystemDispatcherQueueController()
    {
        if (DispatcherQueue.GetForCurrentThread() != null)
        {
            // one already exists, so we'll just use it.
            return;
        }

        if (m_dispatcherQueueController == IntPtr.Zero)
        {
            DispatcherQueueOptions options;
            options.dwSize = Marshal.SizeOf(typeof(DispatcherQueueOptions));
            options.threadType = 2;    // DQTYPE_THREAD_CURRENT
            options.apartmentType = 2; // DQTAT_COM_STA

            // fixed pins the field so the native function can write the controller handle straight
            // into it without the object moving during the call.
            fixed (IntPtr* ptr = &m_dispatcherQueueController)
            {
                CreateDispatcherQueueController(options, ptr);
            }
        }
    }
}
#endregion

#region WindowBackgroundHelper
public class WindowBackgroundHelper
{
    /// <summary>
    /// 背景模式
    /// </summary>
    public enum BackdropType
    {
        Mica,
        MicaAlt,
        DesktopAcrylic,
        /// <summary>
        /// DefaultColor has no case in SetBackdrop, so choosing it only disposes any existing
        /// controllers and leaves the window without a system backdrop.
        /// </summary>
        DefaultColor
    }

    /// <summary>
    /// 设置Mica/Acrylic 背景
    /// </summary>
    /// <param name="window">the window that takes the backdrop</param>
    /// <param name="type"></param>
    public void SetBackdrop(Microsoft.UI.Xaml.Window window, BackdropType type,
        ref WindowsSystemDispatcherQueueHelper wsdqHelper,
        ref MicaController m_micaController,
        ref DesktopAcrylicController m_acrylicController,
        ref SystemBackdropConfiguration m_configurationSource)
    {
        // Old controllers are disposed before a new one is made, so switching from Mica to Acrylic
        // never leaves two controllers on the window. The caller's variables are set to null
        // through ref.
        if (m_micaController != null)
        {
            m_micaController.Dispose();
            m_micaController = null;
        }
        if (m_acrylicController != null)
        {
            m_acrylicController.Dispose();
            m_acrylicController = null;
        }
        // The configuration is dropped as well; each TrySet method creates a fresh one for its new
        // controller.
        m_configurationSource = null;

        // 判断背景模式并应用到传进的window中
        wsdqHelper = new WindowsSystemDispatcherQueueHelper();
        // A new helper replaces the caller's helper on every call, and it creates a dispatcher
        // queue only when the current thread has none.
        wsdqHelper.EnsureWindowsSystemDispatcherQueueController();

        // Mica and MicaAlt share one method and differ only in the useMicaAlt flag, which picks
        // MicaKind.BaseAlt instead of Base.
        switch (type)
        {
            case BackdropType.Mica: TrySetMicaBackdrop(window, false, ref wsdqHelper, ref m_micaController, ref m_acrylicController, ref m_configurationSource); break;
            case BackdropType.MicaAlt: TrySetMicaBackdrop(window, true, ref wsdqHelper, ref m_micaController, ref m_acrylicController, ref m_configurationSource); break;
            case BackdropType.DesktopAcrylic: TrySetAcrylicBackdrop(window, wsdqHelper, ref m_micaController, ref m_acrylicController, ref m_configurationSource); break;
        }
    }
    // 首选设置Mica背景
    private bool TrySetMicaBackdrop(Microsoft.UI.Xaml.Window window, bool useMicaAlt, ref WindowsSystemDispatcherQueueHelper wsdqHelper,
            ref MicaController m_micaController,
            ref DesktopAcrylicController m_acrylicController,
            ref SystemBackdropConfiguration m_configurationSource)
    {
        // When Mica is not supported, the ref variables stay null as SetBackdrop left them, and
        // the method returns false.
        if (MicaController.IsSupported())
        {
            m_configurationSource = new SystemBackdropConfiguration();
            m_configurationSource.IsInputActive = true;
            m_micaController = new MicaController()
            {
                Kind = useMicaAlt ? Microsoft.UI.Composition.SystemBackdrops.MicaKind.BaseAlt : Microsoft.UI.Composition.SystemBackdrops.MicaKind.Base
            };
            // The WinUI window is cast through WinRT to the composition interface the controller
            // needs as its target. The configuration attached next carries IsInputActive, which is
            // set to true.
            m_micaController.AddSystemBackdropTarget(window.As<Microsoft.UI.Composition.ICompositionSupportsSystemBackdrop>());
            m_micaController.SetSystemBackdropConfiguration(m_configurationSource);
            return true;
        }
        return false; // 不受支持
    }
    // 如果Mica背景不受支持 则转为Acrylic背景模式
    private bool TrySetAcrylicBackdrop(Microsoft.UI.Xaml.Window window, WindowsSystemDispatcherQueueHelper wsdqHelper,
        ref MicaController m_micaController,
        ref DesktopAcrylicController m_acrylicController,
        ref SystemBackdropConfiguration m_configurationSource)
    {
        // Mirrors TrySetMicaBackdrop, but fills only the acrylic controller. The Mica variable
        // stays null from SetBackdrop's cleanup.
        if (DesktopAcrylicController.IsSupported())
        {
            m_configurationSource = new SystemBackdropConfiguration();
            m_configurationSource.IsInputActive = true;

            m_acrylicController = new Microsoft.UI.Composition.SystemBackdrops.DesktopAcrylicController();
            m_acrylicController.AddSystemBackdropTarget(window.As<Microsoft.UI.Composition.ICompositionSupportsSystemBackdrop>());
            m_acrylicController.SetSystemBackdropConfiguration(m_configurationSource);
            return true;
        }
        return false; // 不受支持
    }
}

#endregion

#region WindowSizeControlHelper
/// <summary>
/// 程序窗口尺寸固定和控制
/// </summary>
public class WindowSizeControlHelper
{
    #region CallWindowProc

    #region Structure
    /// <summary>
    /// Mirrors the Win32 POINT so that MINMAXINFO can be read from and written back to unmanaged
    /// memory.
    /// </summary>
    private struct POINT
    {
        /// <summary>
        /// Specifies the x-coordinate of the point.
        /// </summary>
        public int x;
        /// <summary>
        /// Specifies the y-coordinate of the point.
        /// </summary>
        public int y;
    }

    /// <summary>
    /// Field order matches the native MINMAXINFO. The PtrToStructure and StructureToPtr calls in
    /// WndProc depend on it, so reordering fields would write sizes into the wrong slots.
    /// </summary>
    private struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }

    #endregion

    #region Messages
    /// <summary>
    /// Values are Win32 message numbers. WndProc handles WM_GETMINMAXINFO and WM_MOVING itself and
    /// forwards every other message, including the other two listed here, to the previous
    /// procedure.
    /// </summary>
    private enum WindowMessage
    {
        WM_GETMINMAXINFO = 0x24,
        WM_MOVING = 0x0216,
        WM_DWMSENDICONICTHUMBNAIL = 0x031F,
        WM_DWMSENDICONICLIVEPREVIEWBITMAP = 0x0326,
    }

    [Flags]
    private enum WindowLongIndexFlags
    {
        /// <summary>
        /// Index of the window-procedure slot, passed to SetWindowLong or SetWindowLongPtr to
        /// replace the procedure.
        /// </summary>
        GWL_WNDPROC = -4,
    }
    #endregion

    /// <summary>
    /// Matches the native window-procedure signature. Msg is typed as the enum so that WndProc can
    /// switch on it directly.
    /// </summary>
    delegate IntPtr UserWinProc(IntPtr hWnd, WindowMessage Msg, IntPtr wParam, IntPtr lParam);
    /// <summary>
    /// Kept in a static field so the delegate stays reachable while Windows holds a pointer to it.
    /// A collected delegate would fail on the next message.
    /// </summary>
    private static UserWinProc newWndProc = null;
    /// <summary>
    /// Previous window procedure returned by the swap. WndProc forwards messages to it, and
    /// UnRegisterWindowMinMax writes it back.
    /// </summary>
    private static IntPtr oldWndProc = IntPtr.Zero;

    /// <summary>
    /// Screen-coordinate edges that WM_MOVING clamps the dragged rectangle into. All four are zero
    /// until SetMaxSize is called.
    /// </summary>
    private static int maxPositionX = 0;
    private static int maxPositionY = 0;
    private static int minPositionX = 0;
    private static int minPositionY = 0;
    #endregion
    /// <summary>
    /// Sets a new address for the window procedure.
    /// </summary>
    /// <remarks>
    /// You cannot change the window procedure of a window created by another process.
    /// </remarks>
    /// <param name="hWnd"> Win32 </param>
    /// <param name="nIndex"> Win32 </param>
    /// <param name="newProc">Rcw</param>
    /// <returns></returns>
    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    private static extern int SetWindowLong32(IntPtr hWnd, WindowLongIndexFlags nIndex, UserWinProc newProc);

    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
    private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, WindowLongIndexFlags nIndex, UserWinProc newProc);

    /// <summary>
    /// Calls the window procedure.
    /// </summary>
    /// <param name="lpPrevWndFunc"> Win32 </param>
    /// <param name="hWnd"> Win32 </param>
    /// <param name="Msg"> Win32 </param>
    /// <param name="wParam"> Win32 </param>
    /// <param name="lParam"> Win32 </param>
    /// <returns></returns>
    [DllImport("user32.dll", EntryPoint = "CallWindowProc")]
    private static extern IntPtr CallWindowProc(
        IntPtr lpPrevWndFunc,
        IntPtr hWnd,
        WindowMessage Msg,
        IntPtr wParam,
        IntPtr lParam);


    /// <summary>
    /// 定义了DLL导入的API函数：SetWindowLong     给指定窗口加入自定义的消息处理过程   
    /// 必须通过消息方式才能加入，因为让自己的消息处理代替系统的消息处理，这是一种劫持,所以首先你必须要继承系统的消息。
    /// 因为系统的消息不可能凭空丢弃，所以它会被传送给你自己写的消息代理ProcWndMessage(), 这就叫做消息劫持。
    /// 劫持的目的是返回自己的消息处理过程，只有你自己的消息处理过程知道怎样去做，让系统的消息处理过程被抛弃。
    /// 这样你就可以处理系统不能处理或不关心的消息了。
    /// 定义了实现了劫持消息参数的API函数：CallWindowProc 调用自己的消息处理过程 
    /// </summary>
    /// <param name="hWnd">窗口句柄, 窗口由其类创建. 类必须拥有样式属性</param>
    /// <param name="nIndex">要设置的值的偏移量</param>
    /// <param name="newProc">自定义消息处理过程的地址</param>
    /// <returns></returns>
    static IntPtr SetWindowLongPtr(IntPtr hWnd, WindowLongIndexFlags nIndex, UserWinProc newProc)
    {
        // A 64-bit process calls the SetWindowLongPtr export. A 32-bit process calls SetWindowLong
        // and widens its int result, because 32-bit user32 offers SetWindowLongPtr only as a
        // header macro.
        if (IntPtr.Size == 8)
            return SetWindowLongPtr64(hWnd, nIndex, newProc);
        else
            return new IntPtr(SetWindowLong32(hWnd, nIndex, newProc));
    }

    /// <summary>
    /// Only stores the limits, which act on WM_MOVING once RegisterWindowMinMax has installed
    /// WndProc. maxX and maxY bound the right and bottom edges, and minX and minY bound the left
    /// and top edges.
    /// </summary>
    public static void SetMaxSize(int maxX, int maxY, int minX, int minY)
    {
        maxPositionX = maxX;
        maxPositionY = maxY;
        minPositionX = minX;
        minPositionY = minY;
    }

    /// <summary>
    /// 窗口Icon
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="iconName"></param>
    public static void LoadIcon(IntPtr hwnd, string iconName)
    {
        // The same icon file is loaded twice, at 32×32 and at 128×128. The 32-pixel image is sent
        // as the small icon and the 128-pixel image as the big icon. LR_LOADFROMFILE makes
        // iconName a file path.
        IntPtr bigIcon = PInvoke.User32.LoadImage(IntPtr.Zero,
               iconName,
               PInvoke.User32.ImageType.IMAGE_ICON,
               32,
               32,
               PInvoke.User32.LoadImageFlags.LR_LOADFROMFILE);
        PInvoke.User32.SendMessage(hwnd, PInvoke.User32.WindowMessage.WM_SETICON, (IntPtr)PInvoke.User32.Icon.Small, bigIcon);

        IntPtr smallIcon = PInvoke.User32.LoadImage(IntPtr.Zero,
                                                     iconName,
                                                     PInvoke.User32.ImageType.IMAGE_ICON,
                                                     128,
                                                     128,
                                                     PInvoke.User32.LoadImageFlags.LR_LOADFROMFILE);
        PInvoke.User32.SendMessage(hwnd, PInvoke.User32.WindowMessage.WM_SETICON, (IntPtr)PInvoke.User32.Icon.Big, smallIcon);
    }

    /// <summary>
    /// 注册窗口最大最小事件
    /// </summary>
    public static void RegisterWindowMinMax()
    {
        // The delegate goes into the static field before Windows receives it. The procedure
        // returned by the swap is kept for forwarding and for restoring later.
        newWndProc = new(WndProc);
        oldWndProc = SetWindowLongPtr(UIManager.UIManager.GetInstance().MainWindowHandle, WindowLongIndexFlags.GWL_WNDPROC, newWndProc);
    }

    /// <summary>
    /// 注销事件 替换原方法
    /// </summary>
    public static void UnRegisterWindowMinMax()
    {
        // Writes the saved procedure back into the main window's GWL_WNDPROC slot, after which
        // WndProc receives no more messages.
        PinvokeHelper.SetWindowLong(UIManager.UIManager.GetInstance().MainWindowHandle, (int)WindowLongIndexFlags.GWL_WNDPROC, oldWndProc);
    }

    /// <summary>
    /// 首次创建窗口并初始化窗口大小
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public static void CreateWindowDetails(IntPtr hwnd, int width, int height)
    {
        // Scale is the window's DPI over 96. For example, 144 DPI gives 1.5 and turns 800×600 into
        // 1200×900 physical pixels.
        float scalingFactor = PinvokeHelper.GetDpiForWindow(hwnd) / 96.0f;
        width = (int)(width * scalingFactor);
        height = (int)(height * scalingFactor);
        // Places the window at (-width, -height), entirely above and to the left of the origin,
        // topmost and shown. SWP_FRAMECHANGED makes Windows recalculate the frame.
        PInvoke.User32.SetWindowPos(
            hwnd,
            PInvoke.User32.SpecialWindowHandles.HWND_TOPMOST,
            -width,
            -height,
            width,
            height,
            PInvoke.User32.SetWindowPosFlags.SWP_FRAMECHANGED | PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW);
        LogHelper.Info("CreateWindowDetails", $"scalingFactor:{scalingFactor},width:{width},height:{height}");
    }

    /// <summary>
    /// 设置窗口的具体值
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="center"></param>
    /// <param name="resize"></param>
    public static bool UpdateWindowDetails(IntPtr hwnd, int width, int height, bool center = false, bool resize = false)
    {
        PInvoke.POINT point = new PInvoke.POINT();
        // Returns false only when reading the cursor position throws. Otherwise the cursor's
        // monitor decides where the window goes.
        try
        {
            point = PInvoke.User32.GetCursorPos();
        }
        catch (Exception ex)
        {
            LogHelper.Error("UpdateWindowDetails.GetCursorPos Error.", ex.ToString());
            return false;
        }
        IntPtr monitorFromPoint = PInvoke.User32.MonitorFromPoint(point, PInvoke.User32.MonitorOptions.MONITOR_DEFAULTTONEAREST);
        // Scale comes from the effective horizontal DPI of the monitor nearest the cursor.
        PinvokeHelper.GetDpiForMonitor(monitorFromPoint, PinvokeHelper.Monitor_DPI_Type.MDT_Effective_DPI, out uint x, out uint y);
        double scalingFactor = x / 96.0;
        DisplayArea displayArea = DisplayArea.GetFromPoint(new Windows.Graphics.PointInt32(point.x, point.y), DisplayAreaFallback.Nearest);
        // The display's outer bounds become the global maximum size, which WndProc later uses for
        // ptMaxTrackSize.
        AppGlobalConsts.MaxWidth = displayArea.OuterBounds.Width;
        AppGlobalConsts.MaxHeight = displayArea.OuterBounds.Height;
        width = (int)(width * scalingFactor);
        height = (int)(height * scalingFactor);
        // The window is centred horizontally, and vertically only when center is set. Otherwise
        // its bottom sits 150 pixels above the display's bottom. Example: a 1920×1080 display at
        // (0,0) with scale 1.25 turns 800×100 into 1000×125, giving posX = 460 and posY = 1080 -
        // 125 - 150 = 805.
        int posX = displayArea.OuterBounds.X + (AppGlobalConsts.MaxWidth - width) / 2;
        int posY = displayArea.OuterBounds.Y + (center ? (AppGlobalConsts.MaxHeight - height) / 2 : AppGlobalConsts.MaxHeight - height - 150);
        // Without resize, SWP_NOSIZE keeps the current size and only moves the window. The scaled
        // width and height then matter only for the position computed above.
        PInvoke.User32.SetWindowPosFlags flags = resize ? PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW : PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW | PInvoke.User32.SetWindowPosFlags.SWP_NOSIZE;
        PInvoke.User32.SetWindowPos(
            hwnd,
            IntPtr.Zero,
            posX,
            posY,
            width,
            height,
            flags);
        // This second call uses NOMOVE and NOSIZE, so it only puts the window into the topmost
        // band after placement.
        PInvoke.User32.SetWindowPos(
            hwnd,
            PInvoke.User32.SpecialWindowHandles.HWND_TOPMOST,
            0,
            0,
            0,
            0,
            PInvoke.User32.SetWindowPosFlags.SWP_NOMOVE | PInvoke.User32.SetWindowPosFlags.SWP_NOSIZE |
            PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW);
        LogHelper.Info("WindowSizeControlHelper",
            $"scalingFactor:{scalingFactor}," +
            $"posX:{posX},posY:{posY},width:{width}," +
            $"height:{height},OuterBounds.Width:{displayArea.OuterBounds.Width}," +
            $"OuterBounds.Height:{displayArea.OuterBounds.Height},OuterBounds.X:{displayArea.OuterBounds.X}," +
            $"OuterBounds.Y:{displayArea.OuterBounds.Y}");
        return true;
    }

    private static IntPtr WndProc(IntPtr hWnd, WindowMessage Msg, IntPtr wParam, IntPtr lParam)
    {
        // Stays zero for WM_GETMINMAXINFO, which is answered here without calling the previous
        // procedure. A zero return tells Windows the message was processed.
        IntPtr result = IntPtr.Zero;
        switch (Msg)
        {
            case WindowMessage.WM_GETMINMAXINFO:    // Sent to a window when the size or position of the window is about to change
                // Minimum sizes are logical values scaled to the window's DPI. For example, a
                // MinWidth of 400 at 144 DPI becomes 600.
                float scalingFactor = PinvokeHelper.GetDpiForWindow(hWnd) / 96.0f;
                MINMAXINFO mmi = Marshal.PtrToStructure<MINMAXINFO>(lParam);  // Get the pointer to the window's minimum and maximum size
                mmi.ptMinTrackSize.x = (int)(AppGlobalConsts.MinWidth * scalingFactor);   // Set the minimum width of the window
                // MaxWidth and MaxHeight are overwritten by UpdateWindowDetails with monitor
                // bounds that are already physical pixels, so they are not scaled again.
                mmi.ptMaxTrackSize.x = AppGlobalConsts.MaxWidth;   // Set the maximum width of the window
                mmi.ptMinTrackSize.y = (int)(AppGlobalConsts.MinHeight * scalingFactor);   // Set the minimum height of the window
                mmi.ptMaxTrackSize.y = AppGlobalConsts.MaxHeight;   // Set the maximum height of the window
                // Writes the changed limits back into the buffer Windows passed, which is how the
                // new limits take effect.
                Marshal.StructureToPtr(mmi, lParam, true);
                break;

            case WindowMessage.WM_MOVING:
                PInvoke.RECT position = Marshal.PtrToStructure<PInvoke.RECT>(lParam);
                // Each axis first shifts the rectangle right or down onto the minimum edge, then
                // left or up so the far edge meets the maximum. Example with min 0 and max 1920:
                // left 1500 and right 2300 become left 1120. The right edge is capped afterwards,
                // so the 800-pixel width is kept.
                position.right = position.left < minPositionX ? position.right + minPositionX - position.left : position.right;
                position.left = position.left < minPositionX ? minPositionX : position.left;
                position.left = maxPositionX < position.right ? position.left - position.right + maxPositionX : position.left;
                position.bottom = position.top < minPositionY ? position.bottom + minPositionY - position.top : position.bottom;
                position.top = position.top < minPositionY ? minPositionY : position.top;
                position.top = maxPositionY < position.bottom ? position.top - position.bottom + maxPositionY : position.top;
                // Right and bottom are capped only after left and top have been computed from the
                // uncapped values. Capping them earlier would make the shift amount zero.
                position.right = maxPositionX < position.right ? maxPositionX : position.right;
                position.bottom = maxPositionY < position.bottom ? maxPositionY : position.bottom;
                Marshal.StructureToPtr(position, lParam, true);
                // The adjusted rectangle is still passed to the previous procedure so that default
                // move handling continues.
                result = CallWindowProc(oldWndProc, hWnd, Msg, wParam, lParam);
                break;

            default:
                result = CallWindowProc(oldWndProc, hWnd, Msg, wParam, lParam);
                break;
        }

        return result;
    }



}

#endregion
