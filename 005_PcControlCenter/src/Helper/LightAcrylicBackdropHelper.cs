/*
 * Gives a WinUI window a light-themed desktop acrylic backdrop and keeps its active or inactive
 * look in step with window focus. The constructor makes sure the calling thread has a dispatcher
 * queue, creating one through the native CoreMessaging call when none exists.
 * ApplyLightAcrylicBackdrop then builds a light configuration, attaches the window as the
 * controller's target and subscribes to Activated, whose handler updates IsInputActive. Dispose
 * removes the subscription and the target, then disposes the controller.
 */
using Microsoft.UI.Composition;
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Xaml;
using System;
using System.Runtime.InteropServices;
using Windows.System;
using WinRT;

namespace PcControlCenter.Helper
{
    /// <summary>
    /// 窗口浅色亚克力背景效果辅助类.
    /// </summary>
    internal sealed class LightAcrylicBackdropHelper : IDisposable
    {
        private DesktopAcrylicController? _acrylicController;
        private SystemBackdropConfiguration? _backdropConfig;
        /// <summary>
        /// Kept so Dispose can detach the same target object that was added.
        /// </summary>
        private ICompositionSupportsSystemBackdrop? _backdropTarget;
        /// <summary>
        /// Holds the controller pointer only when this instance created the queue; it stays zero
        /// when the thread already had a queue or creation failed.
        /// </summary>
        private nint _dispatcherQueueController = nint.Zero;
        private readonly Window _targetWindow;
        private bool _disposed;

        [DllImport("CoreMessaging.dll", CharSet = CharSet.Unicode)]
        private static extern unsafe int CreateDispatcherQueueController(
            DispatcherQueueOptions options,
            nint* instance);

        /// <summary>
        /// Layout must match the native options struct, which is why dwSize is filled from
        /// Marshal.SizeOf before the call.
        /// </summary>
        private struct DispatcherQueueOptions
        {
            internal int dwSize;
            internal int threadType;
            internal int apartmentType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LightAcrylicBackdropHelper"/> class.
        /// </summary>
        /// <param name="window">The window to apply the acrylic backdrop to.</param>
        public LightAcrylicBackdropHelper(Window window)
        {
            _targetWindow = window;
            EnsureDispatcherQueue();
        }

        /// <summary>
        /// Apply acrylic effect.
        /// </summary>
        /// <returns>Return if DesktopAcrylicController isSupported.</returns>
        public bool ApplyLightAcrylicBackdrop()
        {
            // Where acrylic is unsupported nothing is created or subscribed, so Dispose later only
            // sets the flag and removes an unattached handler.
            if (!DesktopAcrylicController.IsSupported())
            {
                return false;
            }

            // Starts as active so the backdrop shows its focused look until the first Activated
            // event reports otherwise.
            _backdropConfig = new SystemBackdropConfiguration()
            {
                Theme = SystemBackdropTheme.Light,
                IsInputActive = true,
            };

            _acrylicController = new DesktopAcrylicController();
            _backdropTarget = _targetWindow.As<ICompositionSupportsSystemBackdrop>();
            _acrylicController.AddSystemBackdropTarget(_backdropTarget);
            _acrylicController.SetSystemBackdropConfiguration(_backdropConfig);

            // Subscribed last, after the configuration exists, so the handler finds a config to
            // update.
            _targetWindow.Activated += OnWindowActivated;
            return true;
        }

        private unsafe void EnsureDispatcherQueue()
        {
            // A queue already on this thread, as on a WinUI UI thread, is reused and no native
            // controller is made.
            if (DispatcherQueue.GetForCurrentThread() != null)
            {
                return;
            }

            if (_dispatcherQueueController == nint.Zero)
            {
                DispatcherQueueOptions options;
                options.dwSize = Marshal.SizeOf<DispatcherQueueOptions>();
                options.threadType = 2;    // DQTYPE_THREAD_CURRENT
                options.apartmentType = 2; // DQTAT_COM_NONE

                nint tmpPtr;
                // Zero means success; on any other result the field stays zero and no error is
                // raised.
                if (CreateDispatcherQueueController(options, &tmpPtr) == 0)
                {
                    _dispatcherQueueController = tmpPtr;
                }
            }
        }

        private void OnWindowActivated(object sender, WindowActivatedEventArgs args)
        {
            if (_disposed || _backdropConfig == null)
            {
                return;
            }

            // Both code and pointer activation count as active; only Deactivated switches the
            // backdrop to its inactive look.
            _backdropConfig.IsInputActive = args.WindowActivationState != WindowActivationState.Deactivated;
        }

        /// <summary>
        /// Releases all resources used by the helper.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _targetWindow.Activated -= OnWindowActivated;

            if (_acrylicController != null)
            {
                if (_backdropTarget != null)
                {
                    // The target is removed while the controller is still alive, before the
                    // controller itself is disposed.
                    _acrylicController.RemoveSystemBackdropTarget(_backdropTarget);
                    _backdropTarget = null;
                }

                _acrylicController.Dispose();
                _acrylicController = null;
            }

            _backdropConfig = null;
        }
    }
}
