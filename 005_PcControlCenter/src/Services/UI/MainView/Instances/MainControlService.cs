/*
 * Runs the control center's floating sub-panel window and the on/off state of its function
 * buttons. The sub window is built on first read of SubWindow and navigated by ShowSubPanel to a
 * page chosen by SubViewType. Its activation events start or stop device discovery through
 * MiSmartShareWrapper, and a session unlock re-activates it if it is visible. Button state lives
 * in the FunctionModel entries of SwitchFunction, which the SetFunctionButton* methods change on
 * the UI thread through UIDispathHelper.TryEnqueue. UpdateMainUIState refreshes those buttons from
 * device synergy states and from a meeting-assistant query sent over WeakReferenceMessenger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.System;
using CommunityToolkit.Mvvm.Messaging;
using SolleRa;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.Win32;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Model.FunctionModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Views;
using PcControlCenter.Views.SubViews;
using PcManagerSharedLib;
using WinRT.Interop;
using SvrCModuleClrWrapper;
using static SolleRa.MiSmartShareWrapper;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// 主界面业务类
    /// </summary>
    public class MainControlService : IMainControlService
    {
        /// <summary>
        /// 使用Dictionary记录每个功能的状态
        /// </summary>
        public Dictionary<FunctionType, IFunctionModel> SwitchFunction { get; set; }


        /// <summary>
        /// 副界面
        /// </summary>
        private WindowBase _subWindow;

        /// <summary>
        /// 副界面
        /// </summary>
        public WindowBase SubWindow
        {
            get
            {
                // Builds the window lazily, so any read of SubWindow creates it, including reads
                // from event handlers; code that must not create it checks _subWindow instead.
                if (_subWindow == null)
                {
                    // OnSubWindowActivated is passed here, so every activation change of this
                    // window reaches the discovery start/stop logic.
                    _subWindow = new WindowBase(0, 0, 400, 600, true, OnSubWindowActivated, true, true, null, true);
                    _subWindow.Content = new SubViewPage();
                    // The window itself is passed as sender, not the content element s, because
                    // KeyUpHandler only closes when its sender is a WindowBase.
                    _subWindow.Content.KeyUp += (s, e) => KeyUpHandler(_subWindow, e);
                    // The Closed handler reads SubWindow again, which returns this same instance
                    // because the field is never reset to null.
                    _subWindow.Closed += OnSubWindowClosed;
                }

                return _subWindow;
            }

            private set => _subWindow = value;
        }
        /// <summary>
        /// 副界面是否显示
        /// </summary>
        public bool SubWindowVisible => _subWindow != null && _subWindow.Visible;

        /// <summary>
        /// SetForegroundWindow的导出方法
        /// </summary>
        /// <param name="hWnd">句柄</param>
        /// <returns>成功返回True</returns>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(nint hWnd);

        /// <summary>
        /// 构造
        /// </summary>
        public MainControlService()
        {
            // Starts empty; every button update for a FunctionType that has no entry here is
            // silently skipped.
            SwitchFunction = new Dictionary<FunctionType, IFunctionModel>();
            // Subscribes on the SystemEvents thread, so SessionSwitch is raised there and not on
            // the UI thread, which is why the handler dispatches before touching the window.
            SystemEvents.InvokeOnEventsThread(() =>
            {
                SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
            });
        }
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            try
            {
                // Only an unlock triggers anything; lock, logon and other reasons are ignored.
                if (e.Reason == SessionSwitchReason.SessionUnlock)
                {
                    // Waits 500 ms on a pool thread before queuing the re-activation to the UI
                    // thread, so the unlock handler returns at once.
                    Task.Run(async () =>
                    {
                        await Task.Delay(500);
                        UIDispathHelper.TryEnqueue(() =>
                        {
                            // SubWindowVisible reads the field, so a panel that was never opened
                            // is not created here; SubWindow is only touched once it is known to
                            // exist and be visible.
                            if (SubWindowVisible)
                            {
                                Win32Helper.SetWindowActive(WindowNative.GetWindowHandle(SubWindow));
                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                // Only the scheduling is inside this try; an exception thrown inside the queued
                // work is not caught here.
                LogHelper.Error(nameof(MainControlService), "SystemEvents_SessionSwitch error" + ex.Message, nameof(SystemEvents_SessionSwitch));
            }
        }

        /// <summary>
        /// 关闭子窗口以后进行清理
        /// </summary>
        /// <param name="sender">stub</param>
        /// <param name="args">stub</param>
        private void OnSubWindowClosed(object sender, WindowEventArgs args)
        {
            (SubWindow.Content as SubViewPage).Navigate(typeof(BlankPage), null);
        }

        /// <summary>
        /// Callback for SubWindow Activated Change.
        /// </summary>
        /// <param name="sender">param from Window</param>
        /// <param name="e">argument contains WindowActivationState and etc</param>
        private void OnSubWindowActivated(object sender, WindowActivatedEventArgs e)
        {
            // Logs the activation state by its enum name, e.g. "Deactivated".
            LogDebug($"OnSubWindowActivated:WindowActivationState-{System.Enum.GetName(typeof(WindowActivationState), e.WindowActivationState)}");

            // Automatic stop device discovery when SubWindow lose focus
            var subwindows = sender as WindowBase;
            // The reaction runs on the UI thread because it may reorder or focus the window.
            UIDispathHelper.TryEnqueue(() =>
            {
                // Losing activation stops discovery whether or not the panel is still shown.
                if (e.WindowActivationState == WindowActivationState.Deactivated)
                {
                    StopDiscovery();
                }
                else if (e.WindowActivationState == WindowActivationState.CodeActivated)
                {
                    // A programmatic activation only brings the panel forward and restarts
                    // discovery when the panel is actually visible.
                    if (SubWindowVisible)
                    {
                        // 自动置顶
                        if (subwindows._istopmost)
                        {
                            // A topmost panel is re-pinned above other windows; otherwise it is
                            // only moved to the foreground through user32.
                            PreShowSubWindow();
                        }
                        else
                        {
                            SetForegroundWindow(WindowNative.GetWindowHandle(_subWindow));
                        }

                        // Discovery restarts after the window is brought forward, pairing with the
                        // StopDiscovery call on deactivation.
                        StartDiscovery();
                    }
                }
                else if (e.WindowActivationState == WindowActivationState.PointerActivated && SubWindowVisible)
                {
                    // A click activation needs no z-order work, only the discovery restart.
                    StartDiscovery();
                }
            });
        }

        /// <summary>
        /// Key Handler
        /// </summary>
        /// <param name="sender">param from Window</param>
        /// <param name="e">argument contains key information</param>
        private void KeyUpHandler(object sender, KeyRoutedEventArgs e)
        {
            // Escape is the only key handled; other keys fall through with no effect.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (e.Key == VirtualKey.Escape)
                {
                    if (sender is WindowBase window)
                    {
                        // Closing is left to WindowBase.CloseWindow; the false argument is passed
                        // as it stands.
                        window.CloseWindow(false);
                    }
                }
            });
        }

        /// <inheritdoc />
        public void ShowNewWindow(Window newWindow)
        {
            // Activation is queued to the UI thread so callers on any thread can use this.
            UIDispathHelper.TryEnqueue(() =>
            {
                newWindow.Activate();
            });
        }

        /// <summary>
        /// 显示子面板
        /// </summary>
        /// <param name="viewType">子面板类型</param>
        /// <param name="arg">参数</param>
        public void ShowSubPanel(SubViewType viewType, object arg = null)
        {
            // The whole resize, navigation and activation runs as one queued UI-thread step.
            UIDispathHelper.TryEnqueue(() =>
            {
                // Panel size comes from the PanelWidth and PanelHeight application resources; a
                // value that is not a number or exceeds 32767 makes Convert.ToInt16 throw.
                var width = Convert.ToInt16(Microsoft.UI.Xaml.Application.Current.Resources["PanelWidth"].ToString());
                var height = Convert.ToInt16(Microsoft.UI.Xaml.Application.Current.Resources["PanelHeight"].ToString());
                // Reading SubWindow here creates the window on first use; the last argument is
                // true only for the camera device list.
                SubWindow.ModifyWindowSize(width, height, 20, 20, false, viewType == SubViewType.CameraDeviceList);
                switch (viewType)
                {
                    case SubViewType.MainPage:
                        (SubWindow.Content as SubViewPage).Navigate(typeof(MainViewPage), null);
                        break;
                    // Every device-list case needs arg to be a DeviceListPageNavArgs; for null or
                    // another type the as-cast yields null and setting ClusterType throws. The
                    // caller's object is changed in place, so it keeps the cluster type
                    // afterwards.
                    case SubViewType.MiracastDeviceList:
                        var pageArgs = arg as DeviceListPageNavArgs;
                        pageArgs.ClusterType = DeviceListClusterType.ForMiracast;
                        (SubWindow.Content as SubViewPage).Navigate(typeof(DevicesListPage), null, pageArgs);
                        break;
                    case SubViewType.KeyboardMouseShareDeviceList:
                        var pageArgs2 = arg as DeviceListPageNavArgs;
                        pageArgs2.ClusterType = DeviceListClusterType.ForKeyboardMouseShare;
                        (SubWindow.Content as SubViewPage).Navigate(typeof(DevicesListPage), null, pageArgs2);
                        break;
                    case SubViewType.SmartshareDesktopDeviceList:
                        var pageArgs3 = arg as DeviceListPageNavArgs;
                        pageArgs3.ClusterType = DeviceListClusterType.ForSmartshareDesktop;
                        (SubWindow.Content as SubViewPage).Navigate(typeof(DevicesListPage), null, pageArgs3);
                        break;
                    case SubViewType.HotSpotDeviceList:
                        var pageArgs4 = arg as DeviceListPageNavArgs;
                        pageArgs4.ClusterType = DeviceListClusterType.ForHotSpot;
                        (SubWindow.Content as SubViewPage).Navigate(typeof(DevicesListPage), null, pageArgs4);
                        break;
                    // The camera list gets the synthetic-camera cluster, and is also the only view
                    // given the true size flag above.
                    case SubViewType.CameraDeviceList:
                        var pageArgs5 = arg as DeviceListPageNavArgs;
                        pageArgs5.ClusterType = DeviceListClusterType.ForCameraSynthetic;
                        (SubWindow.Content as SubViewPage).Navigate(typeof(DevicesListPage), null, pageArgs5);
                        break;
                    case SubViewType.DeviceOperationView:
                        // arg must be a DeviceModel here; the page is picked from its device type.
                        ShowDeviceOperationPage(arg);
                        break;
                    case SubViewType.NoiseSuppression:
                        (SubWindow.Content as SubViewPage).Navigate(typeof(NoiseSuppressionPage), null);
                        break;
                }

                // Activation follows navigation, so a SubViewType with no case still resizes and
                // shows the window with its current page.
                SubWindow.Activate();
            });
        }

        /// <summary>
        /// Maps the device type to its page, e.g. DeviceType.Pad opens PadDevicePage with the same
        /// DeviceModel as navigation parameter.
        /// </summary>
        private void ShowDeviceOperationPage(object param)
        {
            // param is cast with as and dereferenced at once, so a null or non-DeviceModel
            // argument throws.
            var pageType = (param as DeviceModel).CurDeviceType switch
            {
                DeviceType.TV => typeof(TVDevicePage),
                DeviceType.Pad => typeof(PadDevicePage),
                DeviceType.Earphone => typeof(EarphoneDevicePage),
                DeviceType.Phone => typeof(PhoneDevicePage),
                DeviceType.More => typeof(DeviceCenterListPage),
                _ => null
            };

            // Other device types navigate nowhere; ShowSubPanel still activates the window on its
            // current page.
            if (pageType != null)
            {
                (SubWindow.Content as SubViewPage).Navigate(pageType, null, param);
            }
        }

        /// <inheritdoc />
        public void CloseSubWindow()
        {
            // Hides the AppWindow instead of closing, so the same window and its page are reused
            // by the next ShowSubPanel; a window never created is left alone.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (_subWindow != null)
                {
                    _subWindow.AppWindow.Hide();
                }
            });
        }

        /// <summary>
        /// 正在打开中
        /// </summary>
        /// <param name="functionType">功能类型</param>
        public void SetFunctionButtonOpening(FunctionType functionType)
        {
            // Marks the button as connecting: Opened and Opening are set as a pair, any error tip
            // is cleared and the closed icon is shown with the "Connecting/Text" resource as
            // description.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (SwitchFunction.ContainsKey(functionType))
                {
                    FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                    viewModel.Opened = false;
                    viewModel.Opening = true;
                    viewModel.ErrorTipText = string.Empty;
                    viewModel.IconPath = UtilsHelper.ConvertFuncStatusToIcon(functionType, false);
                    viewModel.Description = ResourcesHelper.Resources("Connecting/Text");
                }
            });

            // This log is written when the update is queued, before it runs, and also for types
            // with no entry.
            LogDebug($"SetFunctionButtonOpening->functionType:{functionType}");
        }

        /// <summary>
        /// 已经打开
        /// </summary>
        /// <param name="functionType">功能类型</param>
        public void SetFunctionButtonOpened(FunctionType functionType)
        {
            // Opened state: Opening is cleared before Opened is set, and the open icon is shown.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (SwitchFunction.ContainsKey(functionType))
                {
                    FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                    viewModel.Opening = false;
                    viewModel.Opened = true;
                    viewModel.ErrorTipText = string.Empty;
                    viewModel.IconPath = UtilsHelper.ConvertFuncStatusToIcon(functionType, true);
                    // The description resource key is the enum name plus "Txt", e.g.
                    // FunctionType.Miracast reads "MiracastTxt".
                    viewModel.Description = ResourcesHelper.Resources($"{functionType}Txt");

                    // Each opened transition is reported to OneTrackControlCenter with the updated
                    // model.
                    Singleton<OneTrackControlCenter>.Instance.OnButtonClick(viewModel);
                }
            });

            LogDebug($"SetFunctionButtonOpened->functionType:{functionType}");
        }

        /// <summary>
        /// 已经关闭
        /// </summary>
        /// <param name="functionType">功能类型</param>
        public void SetFunctionButtonClosed(FunctionType functionType)
        {
            // Closed state uses the same "{type}Txt" description as Opened but the closed icon,
            // and is reported to OneTrackControlCenter as well.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (SwitchFunction.ContainsKey(functionType))
                {
                    FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                    viewModel.Opening = false;
                    viewModel.Opened = false;
                    viewModel.ErrorTipText = string.Empty;
                    viewModel.IconPath = UtilsHelper.ConvertFuncStatusToIcon(functionType, false);
                    viewModel.Description = ResourcesHelper.Resources($"{functionType}Txt");
                    Singleton<OneTrackControlCenter>.Instance.OnButtonClick(viewModel);
                    // Unlike Opening and Opened, this log is written only when the type has an
                    // entry, and only once the update runs.
                    LogDebug($"SetFunctionButtonClosed->functionType:{functionType}");
                }
            });
        }

        /// <summary>
        /// 设置功能按钮是否可用
        /// </summary>
        /// <param name="functionType">功能类型</param>
        /// <param name="isEnable">是否可用</param>
        public void SetFunctionButtonEnable(FunctionType functionType, bool isEnable)
        {
            // Only the Enable flag changes; open state, icon and text stay as they are.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (SwitchFunction.ContainsKey(functionType))
                {
                    FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                    viewModel.Enable = isEnable;
                    LogDebug($"SetFunctionButtonEnable->functionType:{functionType},isEnable:{isEnable}");
                }
            });
        }

        /// <summary>
        /// 返回到设备入口
        /// </summary>
        public void GoBack()
        {
            // Going back is skipped when the panel was never created, so this never builds the
            // window.
            if (_subWindow != null)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    (SubWindow.Content as SubViewPage).GoBack();
                });
            }
        }

        /// <summary>
        /// Has no await, so it returns after the synergy refresh while the meeting-setting query is
        /// still pending in its own async void method.
        /// </summary>
        public async void UpdateMainUIState()
        {
            LogDebug("UpdateMainUIState");

            // 更新协同状态
            UpdateSynergyState();

            // 更新私密会议状态
            UpdateMeetingSettingAsync();
        }

        /// <summary>
        /// 更新私密会议按钮状态
        /// </summary>
        private async void UpdateMeetingSettingAsync()
        {
            // 查询之前设置按钮为禁用状态, 置为关闭状态
            SetFunctionButtonEnable(FunctionType.NoiseReduction, false);
            // Until the query below answers, the noise-reduction button is shown disabled and
            // closed, which is also where it stays for unsupported models.
            SetFunctionButtonStatus(false, FunctionType.NoiseReduction);

            // 获取当前机型
            var model = GlobalHelper.GetInstance().PcModel;
            // The query is sent only when this stored model is in NoiseReduction_Support.
            LogHelper.Debug("PcControlCenter", $"UpdateMeetingSettingAsync, model: {model}",
                            nameof(UpdateMeetingSettingAsync));

            // 不支持的机型不下发查询消息
            if (GlobalConsts.NoiseReduction_Support.Contains(model))
            {
                // The request is a JsPcControlMessage serialized to JSON and wrapped in a
                // CommonBusinessMessage for the meeting-assistant business type.
                var msg = new JsPcControlMessage()
                {
                    Id = ControlCenterMethodDefine.PcControlQueryId,
                    Method = "get_meeting_assistant_settings"
                };

                // 下发查询消息给控制中心框架
                CommonBusinessMessage messageToPcService = new CommonBusinessMessage()
                {
                    CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                    Param = JsonSerializer.Serialize<JsPcControlMessage>(msg)
                };
                // Awaits the reply of the recipient registered under MessageToke; the GlobalHelper
                // flags read below are read after the reply arrives.
                EventMessage.Business result = await WeakReferenceMessenger.Default.Send<CommonBusinessMessage, string>(messageToPcService, CommonBusinessMessage.MessageToke);

                LogHelper.Debug("PcControlCenter", $"UpdateMeetingSettingAsync, model: {result.ProductModel}, " +
                                $"IsPortraitCenter: {GlobalHelper.IsPortraitCenter}, IsNoiseReduction: {GlobalHelper.IsNoiseReduction}",
                                nameof(UpdateMeetingSettingAsync));

                // 刷新UI界面状态
                SetFunctionButtonStatus(GlobalHelper.IsPortraitCenter, FunctionType.PortraitCenter);

                // An empty product model in the reply replaces the stored model with the board
                // product read through PowerShell, and the noise-reduction button stays disabled
                // and closed.
                if (string.IsNullOrEmpty(result.ProductModel))
                {
                    GlobalHelper.GetInstance().PcModel = GetProduct();
                }
                else
                {
                    // With a model in the reply, that model is stored, the button shows
                    // IsNoiseReduction, and it is enabled unless the voiceprint recording page is
                    // showing.
                    GlobalHelper.GetInstance().PcModel = result.ProductModel;
                    SetFunctionButtonStatus(GlobalHelper.IsNoiseReduction, FunctionType.NoiseReduction);

                    // 未打开协作通话页面, 开启私密会议按钮
                    if (!GlobalHelper.IsVoiceprintRecordingPageShow)
                    {
                        SetFunctionButtonEnable(FunctionType.NoiseReduction, true);
                    }
                }
            }
        }

        /// <summary>
        /// 通过WMI获取主板型号
        /// </summary>
        /// <returns>主板型号</returns>
        private string GetProduct()
        {
            // Empty is returned when the command fails or prints nothing.
            var product = string.Empty;
            try
            {
                // 创建进程启动信息
                ProcessStartInfo startInfo;
                // Asks PowerShell for the Product property of Win32_BaseBoard, with output
                // redirected and no console window.
                startInfo = new ProcessStartInfo("powershell.exe", $@"Get-WmiObject -Class Win32_BaseBoard | Select-Object -ExpandProperty Product")
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                // 执行命令
                using (Process process = Process.Start(startInfo))
                {
                    // Blocks the calling thread until PowerShell exits, then reads all of its
                    // output at once.
                    process.WaitForExit();
                    product = process.StandardOutput.ReadToEnd().Trim();
                    LogHelper.Debug("GlobalHelper", $"GetProduct, product: {product}", nameof(GetProduct));
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as PowerShell not starting, is only logged and leaves the
                // empty result.
                LogHelper.Debug("GlobalHelper", $"GetProduct, e: {ex.Message}", nameof(GetProduct));
            }

            return product.Trim();
        }

        /// <summary>
        /// Explicit interface implementation, so it is only reachable through IMainControlService.
        /// It shows the error text, clears the description, ends Opening and shows the closed icon,
        /// leaving Opened unchanged.
        /// </summary>
        void IMainControlService.ShowFunctionButtonErrorTip(FunctionType functionType, string text)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                if (SwitchFunction.ContainsKey(functionType))
                {
                    FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                    viewModel.ErrorTipText = text;
                    viewModel.Description = string.Empty;
                    viewModel.Opening = false;
                    viewModel.IconPath = UtilsHelper.ConvertFuncStatusToIcon(functionType, false);
                }

                // The reset timer starts even when the type has no entry; the entry is checked
                // again when the reset runs.
                Task.Run(() =>
                {
                    // Sleeps 2000 ms on a pool thread, keeping the UI thread free, then queues the
                    // reset.
                    System.Threading.Thread.Sleep(2000);
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        if (SwitchFunction.ContainsKey(functionType))
                        {
                            FunctionModel viewModel = SwitchFunction[functionType] as FunctionModel;
                            viewModel.ErrorTipText = string.Empty;
                            // The tip is cleared and the "{type}Txt" description restored; icon
                            // and open flags keep whatever they hold by then.
                            viewModel.Description = ResourcesHelper.Resources($"{functionType}Txt");
                        }
                    });
                });
            });
        }

        /// <summary>
        /// Start device discovery
        /// </summary>
        private async void StartDiscovery()
        {
            // Runs on a pool thread so the native discovery call does not block the UI thread;
            // being async void, callers cannot await it.
            await Task.Run(() =>
            {
                MiSmartShareWrapper.GetInstance().HandleWindowVisibilityChange(true);
                // Each discovery start also clears the set of clicked types kept by
                // OneTrackControlCenter.
                Singleton<OneTrackControlCenter>.Instance.ClickedTypes.Clear();
                LogDebug("HandleWindowVisibilityChange true");
            });
        }

        /// <summary>
        /// Stop device discovery
        /// </summary>
        private async void StopDiscovery()
        {
            // Mirror of StartDiscovery, passing false and leaving ClickedTypes untouched.
            await Task.Run(() =>
            {
                MiSmartShareWrapper.GetInstance().HandleWindowVisibilityChange(false);
                LogDebug("HandleWindowVisibilityChange false");
            });
        }

        /// <summary>
        /// 设置功能按钮显示状态
        /// </summary>
        /// <param name="status">状态</param>
        /// <param name="function_type">类型</param>
        private void SetFunctionButtonStatus(bool status, FunctionType function_type)
        {
            LogDebug($"SetFunctionButtonStatus, status: {status}，function_type: {function_type}");
            // true leads to SetFunctionButtonOpened and false to SetFunctionButtonClosed, and both
            // report the change to OneTrackControlCenter.
            if (status)
            {
                SetFunctionButtonOpened(function_type);
            }
            else
            {
                SetFunctionButtonClosed(function_type);
            }
        }

        private void UpdateSynergyState()
        {
            // Resolves IDeviceService from IocHelper.Services; if it is not registered GetService
            // returns null and the next line throws.
            var service = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetService<IDeviceService>(IocHelper.Services);
            // ToList takes one snapshot, so every function below is judged against the same device
            // list.
            var devices = service.GetAllDevices().ToList();

            // Maps each button to the synergy state that means it is in use; Miracast maps to the
            // union of the three TV cast states.
            var match = new Dictionary<FunctionType, DeviceSynergyState>()
            {
                {FunctionType.SmartShareDesktop,DeviceSynergyState.PhoneScreen },
                {FunctionType.Miracast,DeviceSynergyState.TVCastClone|DeviceSynergyState.TVCastExtend|DeviceSynergyState.TVCastWindow },
                {FunctionType.HotSpotShare,DeviceSynergyState.NetCollab },
                {FunctionType.KeyboardMouseShare,DeviceSynergyState.PadShare },
            };

            foreach (var item in match)
            {
                // Picks the first device whose synergy stage HasState for the mapped value; any
                // later matching devices are ignored.
                var device = devices.Where(d => d.CurDeviceSynergyStage.HasState(item.Value)).FirstOrDefault();
                if (device != null)
                {
                    // The sub state for the mapped value decides which of the three button states
                    // is shown.
                    var subState = device.CurDeviceSynergyStage.GetSubWorkState(item.Value);

                    LogDebug($"UpdateSynergyState->device:{device.IdHash},subState:{subState},item:{item.Value}");

                    if (subState == DeviceSubWorkState.Openned)
                    {
                        SetFunctionButtonOpened(item.Key);
                    }
                    else if (subState == DeviceSubWorkState.Openning)
                    {
                        SetFunctionButtonOpening(item.Key);
                    }
                    else
                    {
                        SetFunctionButtonClosed(item.Key);
                    }
                }
                else
                {
                    // For Miracast only, a second search looks for a TV whose single current state
                    // is one of the three cast flags.
                    if (item.Key == FunctionType.Miracast)
                    {
                        // State None is excluded explicitly because HasFlag with a zero value
                        // always returns true, which would match every idle TV.
                        device = devices.Where(d => d.CurDeviceType == DeviceType.TV && d.CurDeviceSynergyStage.State != DeviceSynergyState.None && item.Value.HasFlag(d.CurDeviceSynergyStage.State)).FirstOrDefault();
                        if (device != null)
                        {
                            // Queries the sub state for the TV's own state rather than the
                            // combined mask, e.g. TVCastExtend alone.
                            var subState = device.CurDeviceSynergyStage.GetSubWorkState(device.CurDeviceSynergyStage.State);
                            if (subState == DeviceSubWorkState.Openned)
                            {
                                SetFunctionButtonOpened(item.Key);
                                // continue skips the closed fallback below once the TV gave a
                                // definite state.
                                continue;
                            }
                            else if (subState == DeviceSubWorkState.Openning)
                            {
                                SetFunctionButtonOpening(item.Key);
                                continue;
                            }
                        }
                    }

                    // Reached when no device matched, or the Miracast fallback found no opened or
                    // opening TV.
                    SetFunctionButtonClosed(item.Key);
                }
            }
        }

        private void PreShowSubWindow()
        {
            LogHelper.Debug(nameof(MainControlService), $"PreShowSubWindow", nameof(PreShowSubWindow));

            // Only the primary display's work-area size is read; SWP_NOSIZE makes SetWindowPos
            // ignore it.
            var appWindow = DisplayArea.Primary;

            // Only the z-order changes: SWP_NOMOVE and SWP_NOSIZE keep the panel where and as large as it is.
            PInvoke.User32.SetWindowPosFlags setWindowPosFlags = PInvoke.User32.SetWindowPosFlags.SWP_NOMOVE | PInvoke.User32.SetWindowPosFlags.SWP_NOSIZE;
            // HWND_TOPMOST places the panel above all non-topmost windows; the 0, 0 position is
            // ignored under SWP_NOMOVE.
            PInvoke.User32.SetWindowPos(WinRT.Interop.WindowNative.GetWindowHandle(_subWindow),
                PInvoke.User32.SpecialWindowHandles.HWND_TOPMOST,
                0,
                0,
                appWindow.WorkArea.Width,
                appWindow.WorkArea.Height,
                setWindowPosFlags);
        }

        private void LogDebug(string message)
        {
            // Every message gets the LogConsts.ControlCenter prefix plus "-->", e.g.
            // "<prefix>-->UpdateMainUIState".
            LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
        }
    }
}
