/*
 * Routes three device-sharing actions (hotspot, keyboard-and-mouse share with a pad, and phone
 * screen share) by mode and by how many capable devices exist, and drives a sliding edge window
 * for pad share. Each Open* method first requires an account login, then filters devices from
 * IDeviceService by a feature flag and either acts on a single device through the SolleRa wrappers
 * or shows a device-list sub panel. The edge window is built once and then reused.
 * ShowPadShareEdgeWindow records the trigger position and side, ActivateEdgeWindow resets the tick
 * counter and scale, and OnEdgeTimerTick moves the window on each tick, so those shared fields
 * must be set before the timer runs. In Trigger mode a teaching window is also placed beside the
 * edge bar, and a three-second timer later closes it together with the edge window.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using System;
using System.Linq;
using System.Reflection;
using Windows.Foundation;
using Windows.UI.Popups;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Views.Pages;
using PcControlCenter.Helper.onetrack;
using PcManagerSharedLib;
using PcControlCenter.Views.NotifyToasts;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Views.SubViews;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView.Instances;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class AiotService : IAiotService
    {
        /// <summary>
        /// Resolved once when the service is constructed and may be null. Most calls below use the
        /// null-forgiving operator, so they assume the main control service is registered before
        /// this class is created.
        /// </summary>
        private IMainControlService? _mainControlService = IocHelper.Services.GetService<IMainControlService>();


        /// <summary>
        /// Created on the first non-Close activation and reused after that. Its Activated and
        /// Closed handlers are attached only at creation, so they are never attached twice.
        /// </summary>
        private WindowBase? _edgeWindow;
        /// <summary>
        /// Built lazily by ShowEdgeTeachingWindow. The side passed to its constructor comes from
        /// the first call only, and later calls only move and resize it.
        /// </summary>
        private NotifyToastWindow? _teachingWindow;

        /// <summary>
        /// Ticks every kInterval milliseconds to slide the edge window. ActivateEdgeWindow resets
        /// the counter before each start, and OnEdgeTimerTick stops the timer.
        /// </summary>
        private DispatcherTimer? _edgeTimer;
        private DispatcherTimer? _disapearTimer;
        /// <summary>
        /// DPI scale refreshed on each activation. ShowEdgeTeachingWindow raises any value below 1
        /// to 1 before using it.
        /// </summary>
        float _scaleFactor = 1;
        readonly int kInterval = 25;
        /// <summary>
        /// One full slide lasts kDuration / kInterval = 200 / 25 = 8 ticks, so each tick advances
        /// the frame ratio by 0.125.
        /// </summary>
        readonly int kDuration = 200;
        /// <summary>
        /// Loading mode uses half the full edge width (37 of 74 units) as the window width.
        /// </summary>
        readonly int kLoadingWidth = 37;
        readonly int kEdegWidth = 74;
        /// <summary>
        /// Tick count since the last activation. It drives the frame ratio, and a value of 1 marks
        /// the first positioning call to the native helper.
        /// </summary>
        int _triggerCounter;
        bool _triggerFromLeft;
        int _startX;
        IAiotService.EdgeTriggerMode _triggerMode;
        /// <summary>
        /// If login fails, the clicked-type entry is removed so this function is not tracked as
        /// clicked. Otherwise the method branches on mode: Close disconnects the phone whose
        /// NetCollab state is open. Trigger connects directly only when exactly one hotspot device
        /// exists. Open returns to the main page if a phone is already connected and otherwise
        /// behaves like Trigger.
        /// </summary>
        public void OpenHotSpot(SynergeyActionMode mode)
        {
            if (!ChechIsLogin(FunctionType.HotSpotShare))
            {
                Singleton<OneTrackControlCenter>.Instance.ClickedTypes.TryRemove(FunctionType.HotSpotShare, out _);
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, return mode: {mode}", nameof(OpenHotSpot));
                return;
            }
            // Reads all devices, not a subclass list, and keeps only those with the Hotspot
            // feature flag. Zero and several devices both lead to the device-list panel further
            // down.
            var hotspotDevices = IocHelper.Services.GetService<IDeviceService>()!.GetAllDevices().Where(d => d.CurDeviceFeature.HasFlag(DeviceFeatureType.Hotspot)).ToList();
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, mode: {mode}, count: {hotspotDevices.Count}", nameof(OpenHotSpot));

            if (mode == SynergeyActionMode.Close)
            {
                // Only the first device whose NetCollab sub-state is Openned is disconnected.
                var phone = hotspotDevices.Where(d => d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.NetCollab) == DeviceSubWorkState.Openned).FirstOrDefault();
                if (phone != null)
                {
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, NetCollabBusinessCLRWrapper HandleDisconnect, id: {phone.IdHash}", nameof(OpenHotSpot));

                    // The tracking call for a user disconnect runs before the disconnect request
                    // itself.
                    NetCollabCallOneTrack.NetCollabCallOneTrackSetUserDisconnect();
                    SolleRa.NetCollabBusinessCLRWrapper.GetInstance().HandleDisconnect(phone.IdHash);
                }
                else
                {
                    LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, no SmartshareDesktop device.", nameof(OpenHotSpot));
                }

            }
            else if (mode == SynergeyActionMode.Trigger)
            {
                // With exactly one capable device no choice is needed, so it connects with the
                // automatic connection flag. Any other count, including zero, opens the list panel
                // with the mode passed through.
                if (hotspotDevices.Count == 1)
                {
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, NetCollabBusinessCLRWrapper HandleConnect, id: {hotspotDevices.First().IdHash}", nameof(OpenHotSpot));

                    // Handle connect first
                    SolleRa.NetCollabBusinessCLRWrapper.GetInstance().HandleConnect(hotspotDevices.First().IdHash, SolleRa.PhoneAutoConnWrapper.kAuto);

                    // Trigger mode reports the control center as the source, while the Open branch
                    // below reports the client.
                    NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(hotspotDevices.First().CurDeviceType,
                                                NetCollabCallOneTrack.Source.kControlCenter,
                                                NetCollabCallOneTrack.DeviceEnableType.kSingle);
                }
                else
                {
                    _mainControlService!.ShowSubPanel(SubViewType.HotSpotDeviceList, new DeviceListPageNavArgs()
                    {
                        Mode = mode,
                    });
                }
            }
            else if (mode == SynergeyActionMode.Open)
            {
                // An already-open connection only switches the view back to the main page and does
                // not reconnect.
                var phone = hotspotDevices.Where(d => d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.NetCollab) == DeviceSubWorkState.Openned).FirstOrDefault();
                if (phone != null)
                {
                    _mainControlService!.ShowSubPanel(SubViewType.MainPage);
                }
                else if (hotspotDevices.Count == 1)
                {
                    // The main page is shown before the connect request is issued for the single
                    // device.
                    _mainControlService!.ShowSubPanel(SubViewType.MainPage);

                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, NetCollabBusinessCLRWrapper HandleConnect, id: {hotspotDevices.First().IdHash}", nameof(OpenHotSpot));

                    // Handle connect first
                    SolleRa.NetCollabBusinessCLRWrapper.GetInstance().HandleConnect(hotspotDevices.First().IdHash, SolleRa.PhoneAutoConnWrapper.kAuto);

                    NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(hotspotDevices.First().CurDeviceType,
                                                NetCollabCallOneTrack.Source.kClient,
                                                NetCollabCallOneTrack.DeviceEnableType.kSingle);
                }
                else
                {
                    _mainControlService!.ShowSubPanel(SubViewType.HotSpotDeviceList, new DeviceListPageNavArgs()
                    {
                        Mode = mode,
                    });
                }
            }
        }

        /// <summary>
        /// Follows the same login check and the same Close, Trigger and Open branching as
        /// OpenHotSpot. The device set here is pad models with the PadShare flag, and the work goes
        /// through the pad-share wrapper.
        /// </summary>
        public void OpenKeyboardMouseShare(SynergeyActionMode mode)
        {
            if (!ChechIsLogin(FunctionType.KeyboardMouseShare))
            {
                Singleton<OneTrackControlCenter>.Instance.ClickedTypes.TryRemove(FunctionType.KeyboardMouseShare, out _);
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, return mode: {mode}", nameof(OpenKeyboardMouseShare));
                return;
            }
            // Only DevicePadModel instances that have the PadShare feature are considered.
            var padDevices = IocHelper.Services.GetService<IDeviceService>()!.GetSubClass<DevicePadModel>().Where(d => d.CurDeviceFeature.HasFlag(DeviceFeatureType.PadShare)).ToList();
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, mode: {mode}, count: {padDevices.Count}", nameof(OpenKeyboardMouseShare));

            if (mode == SynergeyActionMode.Close)
            {
                // Close targets the first pad whose PadShare sub-state is Openned and logs an
                // error if there is none.
                var pad = padDevices.Where(d => d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PadShare) == DeviceSubWorkState.Openned).FirstOrDefault();
                if (pad != null)
                {
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleShareExit, id: {pad.IdHash}", nameof(OpenKeyboardMouseShare));
                    SolleRa.PadShareWrapper.GetInstance().HandleShareExit(pad.IdHash);
                }
                else
                {
                    LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, no pad share device.", nameof(OpenKeyboardMouseShare));
                }

            }
            else if (mode == SynergeyActionMode.Trigger)
            {
                if (padDevices.Count == 1)
                {
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleStartShare, id: {padDevices.First().IdHash}", nameof(OpenKeyboardMouseShare));
                    // Tracking is recorded before the share starts. The function button is then
                    // put in its opening state so the UI reflects the pending share.
                    OneTrackPadShareChild.Instance.OnStartShare(PadShareSource.kControlCenter);
                    SolleRa.PadShareWrapper.GetInstance().HandleStartShare(padDevices.First().IdHash, true);
                    _mainControlService?.SetFunctionButtonOpening(FunctionType.KeyboardMouseShare);
                }
                else
                {
                    _mainControlService!.ShowSubPanel(SubViewType.KeyboardMouseShareDeviceList, new DeviceListPageNavArgs()
                    {
                        Mode = mode,
                    });
                }
            }
            else if (mode == SynergeyActionMode.Open)
            {
                // When a pad is already sharing, Open only navigates to the main page.
                var pad = padDevices.Where(d => d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PadShare) == DeviceSubWorkState.Openned).FirstOrDefault();
                if (pad != null)
                {
                    _mainControlService!.ShowSubPanel(SubViewType.MainPage);
                }
                else if (padDevices.Count == 1)
                {
                    _mainControlService!.ShowSubPanel(SubViewType.MainPage);
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleStartShare, id: {padDevices.First().IdHash}", nameof(OpenKeyboardMouseShare));
                    // Open mode records the client as the source, while Trigger above records the
                    // control center.
                    OneTrackPadShareChild.Instance.OnStartShare(PadShareSource.kClient);
                    SolleRa.PadShareWrapper.GetInstance().HandleStartShare(padDevices.First().IdHash, true);
                    _mainControlService?.SetFunctionButtonOpening(FunctionType.KeyboardMouseShare);
                }
                else
                {
                    _mainControlService!.ShowSubPanel(SubViewType.KeyboardMouseShareDeviceList, new DeviceListPageNavArgs()
                    {
                        Mode = mode,
                    });
                }
            }
        }

        /// <summary>
        /// The phone that is already screen sharing is looked up before the mode branch. Unlike the
        /// other two Open* methods, Open mode here does not check for an already-open phone, so it
        /// goes straight to the single-device or list decision.
        /// </summary>
        public void OpenSmartshareDesktop(SynergeyActionMode mode)
        {
            if (!ChechIsLogin(FunctionType.SmartShareDesktop))
            {
                Singleton<OneTrackControlCenter>.Instance.ClickedTypes.TryRemove(FunctionType.SmartShareDesktop, out _);
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, return mode: {mode}", nameof(OpenSmartshareDesktop));
                return;
            }
            // Only DevicePhoneModel instances with the Mirror feature are candidates.
            var phoneDevices = IocHelper.Services.GetService<IDeviceService>()!.GetSubClass<DevicePhoneModel>().Where(d => d.CurDeviceFeature.HasFlag(DeviceFeatureType.Mirror)).ToList();

            // Uses the PhoneScreen sub-state, which differs from the NetCollab state used for
            // hotspot.
            var phone = phoneDevices.Where(d => d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PhoneScreen) == DeviceSubWorkState.Openned).FirstOrDefault();

            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, mode: {mode}, phones: {phoneDevices.Count}", nameof(OpenSmartshareDesktop));
            // Just record
            SolleRa.CLRDesktopManagerWrapper.GetInstance().SetScreenShareParamter(mode == SynergeyActionMode.Trigger ? "客户端" : "控制中心", phoneDevices.Count > 1 ? "多设备启动" : "单设备启动");
            if (mode == SynergeyActionMode.Close)
            {
                if (phone != null)
                {
                    LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, CloseScreenShare, id: {phone.IdHash}", nameof(OpenSmartshareDesktop));
                    SolleRa.CLRDesktopManagerWrapper.GetInstance().CloseScreenShare(phone.IdHash);
                }
                else
                {
                    LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, no SmartshareDesktop device.", nameof(OpenSmartshareDesktop));
                }
            }
            else if (mode == SynergeyActionMode.Trigger && phone != null)
            {
                _mainControlService!.ShowSubPanel(SubViewType.MainPage);
            }
            else if (phoneDevices.Count == 1)
            {

                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, OpenScreenShare, id: {phoneDevices.First().IdHash}", nameof(OpenSmartshareDesktop));
                // The open source is kAiCall for Trigger and kControlCenter for any other mode
                // reaching this branch, which in practice means Open.
                SolleRa.CLRDesktopManagerWrapper.GetInstance().OpenScreenShare(phoneDevices.First().IdHash, mode == SynergeyActionMode.Trigger ?
                    SolleRa.MirrorOpenSourceWrapper.kAiCall : SolleRa.MirrorOpenSourceWrapper.kControlCenter);
                _mainControlService?.SetFunctionButtonOpening(FunctionType.SmartShareDesktop);
            }
            else
            {
                _mainControlService!.ShowSubPanel(SubViewType.SmartshareDesktopDeviceList, new DeviceListPageNavArgs()
                {
                    Mode = mode,
                });
            }

        }

        /// <summary>
        /// Places the teaching window beside the edge bar using fixed 100%-scale sizes multiplied
        /// by the scale factor. Example at scale 1.25 from the left with x = 0: newX = 44 * 1.25 =
        /// 55, newY = 436 * 1.25 = 545, and the size is 262 by 118. From the right with x = 1920
        /// the window moves back by (44 + 210) * 1.25 = 317, giving newX = 1603.
        /// </summary>
        private void ShowEdgeTeachingWindow(int x, bool fromLeft)
        {
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, x: {x}, fromLeft: {fromLeft}", nameof(ShowEdgeTeachingWindow));

            // A scale below 1 is raised to 1 so the window is never drawn smaller than its base
            // size.
            if (_scaleFactor < 1)
            {
                _scaleFactor = 1;
            }
            int edgeBarSideMargin = 436;
            int edgeBarWidth = 44;
            int teachingWindowWidth = 210;

            // Scale 100%, window height is 95
            // Windows Default Size & Scale
            // https://learn.microsoft.com/en-us/windows/apps/design/layout/screen-sizes-and-breakpoints-for-responsive-design
            int teachingWindowHeight = 95;

            int newX = 0;
            // The vertical position is a fixed scaled margin and does not depend on the trigger
            // point.
            int newY = (int)(edgeBarSideMargin * _scaleFactor);
            if (fromLeft)
            {
                newX = x + (int)(edgeBarWidth * _scaleFactor);
            }
            else
            {
                // On the right side the window is shifted left by both the bar width and its own
                // width, so its right edge sits beside the bar.
                newX = x - (int)((edgeBarWidth + teachingWindowWidth) * _scaleFactor);
            }

            if (_teachingWindow == null)
            {
                _teachingWindow = new NotifyToastWindow(typeof(EdgeTeachingPage), fromLeft);
            }
            _teachingWindow!.MoveAndResizeWindow(newX, newY, (int)(teachingWindowWidth * _scaleFactor), (int)(teachingWindowHeight * _scaleFactor));
        }

        /// <summary>
        /// TransmitToLoading only repositions the existing window at half the slide and returns
        /// early. It keeps the side and start position from the previous call and does not restart
        /// the timer. Any other mode stores the side and start position first, because
        /// ActivateEdgeWindow and each tick read them.
        /// </summary>
        public void ShowPadShareEdgeWindow(int x, IAiotService.EdgeTriggerMode mode, bool fromLeft)
        {
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, x: {x}, mode: {mode}, fromLeft: {fromLeft}", nameof(ShowPadShareEdgeWindow));
            if (mode == IAiotService.EdgeTriggerMode.TransmitToLoading)
            {
                SetEdgeWindowPosByRatio(0.5f, kEdegWidth);
                return;
            }
            _triggerFromLeft = fromLeft;
            _startX = x;
            ActivateEdgeWindow(mode);
            // The teaching window is shown right away instead of waiting for the first tick.
            // _scaleFactor has just been refreshed by ActivateEdgeWindow, so the position uses the
            // current scale.
            if (mode == IAiotService.EdgeTriggerMode.Trigger)
            {
                ShowEdgeTeachingWindow(x, fromLeft);
            }
        }

        /// <summary>
        /// Close closes the window and stops the timer. Any other mode sets fresh page content for
        /// that mode and restarts the slide from tick 0.
        /// </summary>
        private void ActivateEdgeWindow(IAiotService.EdgeTriggerMode mode)
        {
            if (mode == IAiotService.EdgeTriggerMode.Close)
            {
                _edgeWindow?.Close();
                _edgeTimer?.Stop();
                return;
            }

            // Stored for OnEdgeTimerTick, which decides when to stop based on this mode.
            _triggerMode = mode;
            if (_edgeWindow == null)
            {
                _edgeWindow = new WindowBase(isAlwaysOnTop: true,
                    backdropType: new EdgeAcrylicBackdrop(),
                    fixSize: true);
                _edgeWindow.Activated += OnEdgetWindowActivated;
                _edgeWindow.Closed += OnEdgeWindowClosed;
            }

            // A new page is created on every activation so its mode and side match the current
            // trigger.
            PadShareEdgePage edgePage = new PadShareEdgePage();
            edgePage.TriggerMode = mode;
            edgePage.IsFromLeft = _triggerFromLeft;
            edgePage.Loaded += (s, e) =>
            {
                // Once the page has loaded, the edge window is forced to the foreground. This lets
                // a later deactivation be detected by OnEdgetWindowActivated.
                NativeApiWrapper.WindowHelper.SetForegroundForce(_edgeWindow.CurrentWindowHwnd);
            };

            _edgeWindow.SetContent(edgePage);

            // Start Timer
            if (_edgeTimer == null)
            {
                _edgeTimer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(kInterval)
                };
                _edgeTimer.Tick += OnEdgeTimerTick;
            }

            // The counter must be reset and the scale refreshed before Start. The first tick then
            // computes ratio 0.125 and passes the first-tick flag to the native positioning call.
            _triggerCounter = 0;

            _scaleFactor = Win32Helper.GetWindowScaleFactor();
            _edgeTimer.Start();
        }

        /// <summary>
        /// Reports to the native trigger layer that the window is gone and closes the teaching
        /// window with it.
        /// </summary>
        private void OnEdgeWindowClosed(object sender, WindowEventArgs args)
        {
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleTriggerWindowStatus on close", nameof(OnEdgeWindowClosed));
            SolleRa.MouseTriggerPadShareWrapper.GetInstance().HandleTriggerWindowStatus(false);
            _teachingWindow?.Close();
        }

        /// <summary>
        /// Advances the slide by one frame. Trigger stops after the first tick (ratio 0.125 &gt;
        /// 0.1) and hands off to the disappear timer. Loading stops at tick 4 (ratio 0.5 &gt; 0.4,
        /// while tick 3 gives 0.375). Other modes run until the ratio reaches 1 at tick 8. The
        /// window is still moved on the tick that stops the timer.
        /// </summary>
        private void OnEdgeTimerTick(object? sender, object e)
        {
            float framRatio = ++_triggerCounter / (float)(kDuration / kInterval);

            // Clamped so the window never slides past the full edge width.
            if (framRatio > 1)
            {
                framRatio = 1;
            }

            if (_triggerMode == IAiotService.EdgeTriggerMode.Trigger && framRatio > 0.1)
            {
                _edgeTimer?.Stop();
                StartDisappearTimer();
            }
            if (_triggerMode == IAiotService.EdgeTriggerMode.Loading && framRatio > 0.4f)
            {
                _edgeTimer?.Stop();
            }
            // Loading uses the half width and other modes use the full edge width. The slide
            // distance is always based on the full width.
            SetEdgeWindowPosByRatio(framRatio,
                _triggerMode == IAiotService.EdgeTriggerMode.Loading ? kLoadingWidth : kEdegWidth);

            // Keeps the teaching window aligned with the edge bar on each Trigger tick.
            if (_triggerMode == IAiotService.EdgeTriggerMode.Trigger)
            {
                ShowEdgeTeachingWindow(_startX, _triggerFromLeft);
            }
            if (framRatio >= 1)
            {
                _edgeTimer.Stop();
            }
        }

        /// <summary>
        /// Computes the left x from the start point, the side and the frame ratio. Example at scale
        /// 1.5, width 74, ratio 0.5 from the left with _startX = 0: x = 0 - 111 + 55.5, truncated
        /// to -55, so the window starts off-screen and slides in. From the right, x = _startX - 55.
        /// </summary>
        private void SetEdgeWindowPosByRatio(float frameRatio, long windowWidth)
        {
            int x = 0;
            // scale the window to new dpi width
            float maxWindowWidth = windowWidth * _scaleFactor;
            float maxMovingWidth = kEdegWidth * _scaleFactor * frameRatio;

            // Calculate the moving based on trigger position
            if (_triggerFromLeft)
            {
                // start at off-screen position pos
                x = (int)(_startX - maxWindowWidth + maxMovingWidth);
            }
            else
            {
                // end at edge position
                x = (int)(_startX - maxMovingWidth);
            }

            // Width and the fixed height 56 are passed unscaled while x is scaled. The last
            // argument is true only on the first tick after activation.
            NativeApiWrapper.WindowHelper.SetEdgeWindowPostion(_edgeWindow.CurrentWindowHwnd,
                x, windowWidth, 56, _triggerCounter == 1);
        }

        /// <summary>
        /// Losing activation reports the trigger window as inactive and closes only the teaching
        /// window. The edge window itself stays until the disappear timer or a Close call.
        /// </summary>
        private void OnEdgetWindowActivated(object sender, WindowActivatedEventArgs args)
        {
            if (args.WindowActivationState == WindowActivationState.Deactivated)
            {
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleTriggerWindowStatus false", nameof(OnEdgetWindowActivated));
                SolleRa.MouseTriggerPadShareWrapper.GetInstance().HandleTriggerWindowStatus(false);
                _teachingWindow?.Close();
            }
        }

        /// <summary>
        /// The timer is created once with a three-second interval. Its handler closes both windows
        /// and then stops itself, so each Trigger slide needs a new Start.
        /// </summary>
        private void StartDisappearTimer()
        {
            if (_disapearTimer == null)
            {
                _disapearTimer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromSeconds(3)
                };
                _disapearTimer.Tick += (a, b) =>
                {
                    _teachingWindow?.Close();
                    _edgeWindow?.Close();
                    _disapearTimer.Stop();
                };
            }
            _disapearTimer.Start();
        }

        /// <summary>
        /// Returns true when the account service reports a login. Otherwise it records which
        /// function asked for login as the tracking source, starts a phone-number login and returns
        /// false. Every Open* method stops on false without performing its action.
        /// </summary>
        private bool ChechIsLogin(FunctionType type)
        {
            var service = IocHelper.Services.GetService<IMiAccountService>();
            if (service!.IsLogin)
            {
                return true;
            }
            else
            {
                // The login source is set on the tracking singleton before the login is started,
                // so the login flow can attribute it to this function.
                var source = Singleton<OneTrackConvertHelper>.Instance.ConvertLoginSource(type);
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleLogin,with source:{source}", nameof(ChechIsLogin));
                Singleton<OneTrackControlCenter>.Instance.LoginSource = source;

                SolleRa.MiAccountBusinessCLRWrapper.GetInstance().HandleLogin(SolleRa.LoginWayWrapper.kPhoneNum);
                return false;
            }
        }
    }
}
