/*
 * Backs the control center panel. It resolves its services from IocHelper, builds or reuses the
 * function buttons kept in the main control service's SwitchFunction map, and keeps a short device
 * list in step with the device service. When that map is empty, InitButtons creates each button
 * model, attaches a command from one of the [RelayCommand] methods below, and registers the model
 * under its function type; when the map is not empty, InitResources rebuilds the lists from those
 * stored models. Device refreshes run on the UI dispatcher and rebuild DeviceModels from at most
 * three devices, an optional camera entry and a trailing more-devices entry. Most button commands
 * turn a model's Opened or Opening state into an open or close request for a service, then report
 * the click to OneTrackControlCenter.
 */
namespace PcControlCenter.ViewModels
{
#region 应用级命名空间

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Extensions.DependencyInjection;
    using global::PcControlCenter.Model.DeviceModels;
    using global::PcControlCenter.Helper;
    using global::PcControlCenter.Helper.onetrack;
    using global::PcControlCenter.Services.Business.MainBusiness.Interfaces;
    using global::PcControlCenter.Model.FunctionModels;
    using global::PcControlCenter.EventMessage;
    using CommunityToolkit.Mvvm.Messaging;
    using Microsoft.UI.Xaml.Media.Imaging;
    using global::PcControlCenter.Models.DeviceModels;
    using global::PcControlCenter.Services.UI.MainView;
    using global::PcControlCenter.Models;
    using SolleRa;
    using System.Diagnostics;
    using System.IO;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using Microsoft.UI.Dispatching;
    using Microsoft.UI.Xaml;
    using global::PcControlCenter.Services.UI.MainView.Interfaces;
    using PcManagerSharedLib;

    #endregion

    public partial class MainViewModel : ObservableObject, IDisposable
    {
        #region  定义服务变量

        /// <summary>
        /// Each service reference is resolved once in the constructor and kept for the view model's
        /// lifetime.
        /// </summary>
        private IDeviceService _deviceService;
        private IMainControlService _mainControlService;
        private IAiotService _aiotService;
        private IAppCallService _appCallService;
        private IMiracastService _castScreenService;
        private IMeetingAssistantService _meetingAssistantService;
        private ILanviRaService _lanviRaService;
        private IWindowsFunctionService _windowsFunctionService;
        private ISynergyUIService _synergyUIService;
        private IClipboardSyncService _clipboardService;

        #endregion

        #region  定义页面变量

        /// <summary>
        /// Two-action buttons: the first command toggles the function and the second opens its list
        /// or window, as wired in InitButtons.
        /// </summary>
        private FunctionMultiCommandModel _openCastscreen;
        private FunctionMultiCommandModel _openLanviRa;
        /// <summary>
        /// Only InitButtons creates these single-command models, and the command methods below read
        /// their Opened state to choose what to request.
        /// </summary>
        private FunctionSingleCommandModel _openSmartShareDesktop; /// 电脑桌面
        private FunctionSingleCommandModel _openHotSpotShare;      /// 移动热点
        private FunctionSingleCommandModel _openKeyboardMouseShare; /// 键鼠共享
        private FunctionSingleCommandModel _openSystemOptimization; /// 系统优化
        private FunctionSingleCommandModel _openXiaoaiApp;          /// 小爱同学
        private FunctionSingleCommandModel _openPortraitCenter;        /// 人像居中
        private FunctionSingleCommandModel _openNoiseReduction;     /// 环境降噪
        private FunctionSingleCommandModel _openSubtitleTranscription;       /// 字幕转录
        private FunctionSingleCommandModel _openCalc;               /// 是否计算器
        private FunctionSingleCommandModel _openNotebook;           /// 是否记事本
        private FunctionSingleCommandModel _openScreenShot;         /// 截图
        private FunctionSingleCommandModel _openClipboard;              /// 剪贴板
        private FunctionSingleCommandModel _openBratelixAISearch;         /// 文件搜索

        /// <summary>
        /// 设备数量多时显示的一个提示列表
        /// </summary>
        private MoreDeviceModel _moreDevice;

        /// 账户信息
        private AccountModel _accoutInfo;

        /// <summary>
        /// The two button lists the view binds to, one per command shape; both are filled by
        /// InitResources.
        /// </summary>
        private ObservableCollection<FunctionSingleCommandModel> _singleFunctionModels;
        private ObservableCollection<FunctionMultiCommandModel> _multiFunctionModels;
        /// <summary>
        /// Created lazily by the DeviceModels getter, which is why Dispose has to null-check it.
        /// </summary>
        private ObservableCollection<DeviceModel> _deviceModels;

        /// <summary>
        /// Writes at debug level, with LogConsts.ControlCenter followed by "--&gt;" placed before
        /// the message.
        /// </summary>
        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
        }

        /// <summary>
        /// Set from the account service in InitResources. AccountModel is a class, so the
        /// not-logged-in edits made there also change the object the service holds.
        /// </summary>
        internal AccountModel AccoutInfo
        {
            get => _accoutInfo;
            set => SetProperty(ref _accoutInfo, value);
        }

        /// <summary>
        /// 获取或设置小窗的功能列表
        /// </summary>
        public ObservableCollection<FunctionSingleCommandModel> SingleFunctionModels
        {
            get => _singleFunctionModels;
            set
            {
                // Replacing the whole collection raises PropertyChanged so bindings move to the
                // new instance; adds and removes inside it are reported by the collection itself.
                SetProperty(ref _singleFunctionModels, value);
            }
        }

        /// <summary>
        /// 获取或设置小窗的功能列表
        /// </summary>
        public ObservableCollection<FunctionMultiCommandModel> MultiFunctionModels
        {
            get => _multiFunctionModels;
            set
            {
                SetProperty(ref _multiFunctionModels, value);
            }
        }

        /// <summary>
        /// 获取或设置设备的显示列表
        /// </summary>
        public ObservableCollection<DeviceModel> DeviceModels
        {
            get
            {
                // Creates the collection on first read, so UpdateDeviceModels and AddCameraBall
                // can use it before anything is assigned.
                _deviceModels ??= new();
                return _deviceModels;
            }
            set => SetProperty(ref _deviceModels, value);
        }

        #endregion

        #region 实现控件事件

        /// <summary>
        /// Resolves the services, fills the button lists through InitResources, then sets the
        /// LanviRa button from the LanviRa wrapper's device discovery status.
        /// </summary>
        public MainViewModel()
        {
            /// 初始化服务
            _deviceService = IocHelper.Services.GetService<IDeviceService>()!;
            _mainControlService = IocHelper.Services.GetService<IMainControlService>()!;
            _aiotService = IocHelper.Services.GetService<IAiotService>()!;
            _appCallService = IocHelper.Services.GetService<IAppCallService>()!;
            _castScreenService = IocHelper.Services.GetService<IMiracastService>()!;
            _meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>()!;
            _lanviRaService = IocHelper.Services.GetService<ILanviRaService>()!;
            _windowsFunctionService = IocHelper.Services.GetService<IWindowsFunctionService>()!;

            // Must come before InitResources, because InitButtons adds to these fields directly
            // rather than through the properties.
            _singleFunctionModels = new();
            _multiFunctionModels = new();

            /// 初始化服务
            _synergyUIService = IocHelper.Services.GetService<ISynergyUIService>()!;

            // 获取多端剪切板的服务
            _clipboardService = IocHelper.Services.GetService<IClipboardSyncService>()!;

            /// 等待初始化
            this.InitResources();

            // A discovery status of exactly 2 marks the LanviRa button as opened and any other
            // value marks it closed, so the button state is set afresh each time a view model is
            // built.
            if (LanviRaBusinessCLRWrapper.GetInstance().GetDeviceDiscoveryStatus() == 2)
            {
                _mainControlService.SetFunctionButtonOpened(EnumDefinition.FunctionType.LanviRa);
            }
            else
            {
                _mainControlService.SetFunctionButtonClosed(EnumDefinition.FunctionType.LanviRa);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Clears only the local lists; the button models stay registered in the service's
            // SwitchFunction map, where a later view model can pick them up again.
            _singleFunctionModels.Clear();
            _multiFunctionModels.Clear();
            // Null-conditional because _deviceModels exists only once DeviceModels has been read.
            _deviceModels?.Clear();
        }

        /// <summary>
        /// 使能或关闭设备变化监听
        /// </summary>
        /// <param name="enable">true为使能,false为关闭</param>
        public void EnableDevicesChanged(bool enable)
        {
            // Subscribing also refreshes at once, so the list is current without waiting for a
            // change. Each call with true adds one more handler, so calls should be paired with a
            // call with false.
            if (enable)
            {
                this._deviceService.OnDevicesChanged += OnDevicesChanged;
                /// 更新数据源
                this.UpdateDeviceModels();
            }
            else
            {
                this._deviceService.OnDevicesChanged -= OnDevicesChanged;
            }
        }

        /// <summary>
        /// 打开控制中心小窗按钮的交互
        /// </summary>
        [RelayCommand]
        public void OpenClientWindow()
        {
            // The message carries only the business type; a recipient registered with
            // CommonBusinessMessage.MessageToke on the default messenger does the actual work.
            CommonBusinessMessage CMessage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.OpenClientWindow,
            };

            WeakReferenceMessenger.Default.Send(CMessage, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// 打开设置页的按钮交互
        /// </summary>
        [RelayCommand]
        public void OpenSettingPage()
        {
            // Routed the same way as OpenClientWindow, differing only in the business type.
            CommonBusinessMessage CMessage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.OpenClientSettingPage,
            };

            WeakReferenceMessenger.Default.Send(CMessage, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// 初始化资源
        /// </summary>
        private void InitResources()
        {
            // SwitchFunction is shared through the main control service, so an empty map means no
            // button models have been registered there yet.
            var config = _mainControlService.SwitchFunction.Values;

            /// 如果该dictionary为空，则需要初始化本地方法
            if (config.Count == 0)
            {
                // InitButtons fills the local lists and also registers every shown model in
                // SwitchFunction, so a later call that finds the map unchanged takes the other
                // branch.
                this.InitButtons();
            }
            else
            {
                /// 从switchfunction 的值中提取小窗的数值
                this.MultiFunctionModels =
                    new(config.OfType<FunctionMultiCommandModel>());

                /// 从switchfunction 的值中提取小窗的数值
                this.SingleFunctionModels =
                    new(config.OfType<FunctionSingleCommandModel>());
            }

            /// 账户初始化
            var miaccountService = IocHelper.Services.GetService<IMiAccountService>()!;
            // If the user is not logged in, the lines below overwrite the name, avatar and padding
            // with a localized placeholder text and the bundled default avatar.
            AccoutInfo = miaccountService.AccoutInfo;

            if (miaccountService.IsLogin == false)
            {
                AccoutInfo.Name = ResourcesHelper.Resources("NotLoginText");
                // The default avatar is loaded from the app package through an ms-appx URI and
                // rendered as an SVG.
                var uri = new Uri("ms-appx:///PcControlCenter/Assets/Images/avatar.svg");
                var source = new SvgImageSource(uri);
                AccoutInfo.AvatarSource = source;

                /// svg格式渲染时出现锯齿，需要做处理
                AccoutInfo.ImagePadding = new(-4.5);
            }

            /// 关于更多设备的实体类初始化
            this._moreDevice ??= new()
            {
                CurDeviceSortPriority = DeviceSortPriority.Low,
                OperationPageCommand = this.OpenDeviceListPageCommand
            };
        }

        /// <summary>
        /// 初始化1.0成立的功能背景色
        /// </summary>
        private void InitButtons()
        {
            // Icons for the two two-action buttons; the single-command models are built without an
            // icon, and only the Xiaoai button gets one later.
            SvgImageSource castscreenicon = new SvgImageSource(new Uri("ms-appx:///PcControlCenter/Assets/btnicon/Miracast_normal.svg"));
            SvgImageSource midropicon = new SvgImageSource(new Uri("ms-appx:///PcControlCenter/Assets/btnicon/lanvira_normal.svg"));

            /// 小窗显示的功能
            this._openCastscreen = new FunctionMultiCommandModel(EnumDefinition.FunctionType.Miracast,
                                                                 ResourcesHelper.Resources("MiracastTxt"),
                                                                 castscreenicon,
                                                                 this.OpenCastscreenCommand,
                                                                 this.OpenCastscreenListCommand);

            this._openLanviRa = new FunctionMultiCommandModel(EnumDefinition.FunctionType.LanviRa,
                                                             ResourcesHelper.Resources("LanviRaTxt"),
                                                             midropicon,
                                                             this.OpenLanviRaFuncCommand,
                                                             this.OpenLanviRaWindowCommand);

            // Each single-command model pairs a localized label with its function type and the
            // command produced from the matching [RelayCommand] method; for example
            // OpenSmartShareDesktop supplies OpenSmartShareDesktopCommand.
            this._openSmartShareDesktop = new FunctionSingleCommandModel(ResourcesHelper.Resources("SmartShareDesktopTxt"),
                                                                            EnumDefinition.FunctionType.SmartShareDesktop,
                                                                            OpenSmartShareDesktopCommand);

            this._openHotSpotShare = new FunctionSingleCommandModel(ResourcesHelper.Resources("HotSpotShareTxt"),
                                                                    EnumDefinition.FunctionType.HotSpotShare,
                                                                    OpenHotSpotShareCommand);

            this._openKeyboardMouseShare = new FunctionSingleCommandModel(ResourcesHelper.Resources("KeyboardMouseShareTxt"),
                                                                            EnumDefinition.FunctionType.KeyboardMouseShare,
                                                                            OpenKeyboardMouseShareCommand);

            this._openSystemOptimization = new FunctionSingleCommandModel(ResourcesHelper.Resources("SystemOptimizationTxt"),
                                                                            EnumDefinition.FunctionType.SystemOptimization,
                                                                            OpenSystemOptimizationCommand);

            this._openXiaoaiApp = new FunctionSingleCommandModel(ResourcesHelper.Resources("XiaoaiAppTxt"),
                                                                    EnumDefinition.FunctionType.XiaoaiApp,
                                                                    OpenXiaoaiAppCommand);

            this._openPortraitCenter = new FunctionSingleCommandModel(ResourcesHelper.Resources("PortraitCenterTxt"),
                                                                            EnumDefinition.FunctionType.PortraitCenter,
                                                                            OpenPortraitCenterCommand);

            this._openNoiseReduction = new FunctionSingleCommandModel(ResourcesHelper.Resources("NoiseReductionTxt"),
                                                                            EnumDefinition.FunctionType.NoiseReduction,
                                                                            OpenNoiseReductionCommand);

            this._openSubtitleTranscription = new FunctionSingleCommandModel(ResourcesHelper.Resources("SubtitleTranscriptionTxt"),
                                                                    EnumDefinition.FunctionType.SubtitleTranscription,
                                                                    OpenSubtitleTranscriptionCommand);

            this._openCalc = new FunctionSingleCommandModel(ResourcesHelper.Resources("CalcTxt"),
                                                            EnumDefinition.FunctionType.Calc,
                                                            OpenCalculatorCommand);

            this._openNotebook = new FunctionSingleCommandModel(ResourcesHelper.Resources("NotebookTxt"),
                                                                EnumDefinition.FunctionType.Notebook,
                                                                OpenNotebookCommand);

            /// 小窗显示的功能 - 截屏功能
            this._openScreenShot = new FunctionSingleCommandModel(ResourcesHelper.Resources("ScreenShotTxt"),
                                                                  EnumDefinition.FunctionType.ScreenShot,
                                                                  OpenScreenShotCommand);

            this._openClipboard = new FunctionSingleCommandModel(ResourcesHelper.Resources("ClipboardEntry"),
                                                                  EnumDefinition.FunctionType.Clipboard,
                                                                  OpenClipboardCommand);
            
            // The search label depends on the current search type: AI and SuperXiaoai use the AI
            // file search text and Normal uses the plain one. Any other type leaves the label
            // empty, and in that case the button is not added to the list below.
            var displayName = "";
            BratelixSearchType bratelixSearchType = GlobalHelper.GetCurBratelixSearchType();
            if (bratelixSearchType == BratelixSearchType.BratelixSearchType_AI || bratelixSearchType == BratelixSearchType.BratelixSearchType_SuperXiaoai)
            {
                displayName = ResourcesHelper.Resources("AiFileSearchTxt");
            }
            else if (bratelixSearchType == BratelixSearchType.BratelixSearchType_Normal)
            {
                displayName = ResourcesHelper.Resources("FileSearchTxt");
            }
            this._openBratelixAISearch = new FunctionSingleCommandModel(displayName,
                                                              EnumDefinition.FunctionType.BratelixAISearch,
                                                              OpenBratelixAISearchCommand);

            // When both SuperXiaoai checks pass, the Xiaoai button takes the SuperXiaoai icon and
            // text; its command and function type stay the same.
            if (GlobalHelper.IsSuperXiaoaiInstalled() && GlobalHelper.IsSuperXiaoaiVersion3OrAbove())
            {
                this._openXiaoaiApp.IconPath = new SvgImageSource(new Uri("ms-appx:///PcControlCenter/Assets/btnicon/SuperXiaoai_Normal.svg"));
                this._openXiaoaiApp.Description = ResourcesHelper.Resources("SuperXiaoaiText");
            }
            

            // Insertion order is the display order. Cast screen comes before LanviRa. In the
            // single list the fixed buttons come first, then the model-dependent ones from
            // CheckPcModel, then notebook, screenshot, clipboard and, when supported, search.
            this._multiFunctionModels.Add(this._openCastscreen);
            this._multiFunctionModels.Add(this._openLanviRa);

            this._singleFunctionModels.Add(this._openSmartShareDesktop);
            this._singleFunctionModels.Add(this._openHotSpotShare);
            this._singleFunctionModels.Add(this._openKeyboardMouseShare);
            this._singleFunctionModels.Add(this._openSystemOptimization);
            this._singleFunctionModels.Add(this._openXiaoaiApp);
            
            // Sits between the Xiaoai and notebook entries because CheckPcModel appends straight
            // to _singleFunctionModels.
            this.CheckPcModel();
            this._singleFunctionModels.Add(this._openNotebook);
            this._singleFunctionModels.Add(this._openScreenShot);
            this._singleFunctionModels.Add(this._openClipboard);
            // Search is added only for the three search types that were given a label above.
            if (bratelixSearchType == BratelixSearchType.BratelixSearchType_AI ||
                bratelixSearchType == BratelixSearchType.BratelixSearchType_Normal ||
                bratelixSearchType == BratelixSearchType.BratelixSearchType_SuperXiaoai)
            {
                this._singleFunctionModels.Add(this._openBratelixAISearch);
            }

            // Only the buttons actually shown are registered under their function type. Buttons
            // left out for this PC model are never in the map, so a later view model that reuses
            // the map leaves them out too.
            foreach (var item in this._singleFunctionModels)
            {
                this._mainControlService.SwitchFunction.Add(item.FuncType, item);
            }

            // The two-action models are registered after the single ones; the else branch of
            // InitResources separates them again by type with OfType.
            this._mainControlService.SwitchFunction.Add(_openCastscreen.FuncType, _openCastscreen);
            this._mainControlService.SwitchFunction.Add(_openLanviRa.FuncType, _openLanviRa);
        }

        private void CheckPcModel()
        {
            // Portrait centering, noise reduction and subtitle transcription are opt-in lists that
            // must contain the PC model, while the calculator is shown unless the model is in
            // Calc_Not_Support. For example, a model in none of the four lists gets only the
            // calculator.
            var curPcModel = GlobalHelper.GetInstance().PcModel;
            LogDebug("CheckPcModel->" + curPcModel);
            if (GlobalConsts.PortraitCenter_Support.Contains(curPcModel)) {
                _singleFunctionModels.Add(_openPortraitCenter);
            }
            if (GlobalConsts.NoiseReduction_Support.Contains(curPcModel))
            {
                LogDebug("NoiseReduction_Support->Support");
                _singleFunctionModels.Add(_openNoiseReduction);
            }
            if (GlobalConsts.SubtitleTranscription_Support.Contains(curPcModel))
            {
                _singleFunctionModels.Add(_openSubtitleTranscription);
            }
            if (!GlobalConsts.Calc_Not_Support.Contains(curPcModel))
            {
                _singleFunctionModels.Add(_openCalc);
            }
        }

        /// <summary>
        /// Ignores which device changed and how; every change rebuilds the whole list.
        /// </summary>
        private void OnDevicesChanged(DeviceModel model, System.Collections.Specialized.NotifyCollectionChangedAction action)
        {
            /// 更新数据源
            this.UpdateDeviceModels();
        }

        /// <summary>
        /// 添加摄像头设备图标到列表第1个位置
        /// </summary>
        private void AddCameraBall()
        {
            // Runs only when the synergy UI service has a camera ball marked for display. The ball
            // goes to the front, and if that makes more than three entries the one at index 2 is
            // removed. For example [A, B, C] becomes [Camera, A, B, C] and then [Camera, A, C],
            // while [A, B] becomes [Camera, A, B] with nothing removed.
            if (_synergyUIService.CameraBall?.IsShowCameraBall is true)
            {
                DeviceModels.Insert(0, _synergyUIService.CameraBall);
                if (DeviceModels.Count() > 3)
                    DeviceModels.RemoveAt(2);
            }
        }

        /// <summary>
        /// 根据设备变化来刷新模板
        /// 确定是否需要移除更多设备类型的数据
        /// </summary>
        public void UpdateDeviceModels()
        {
            // The rebuild is queued through UIDispathHelper, so every change to the bound
            // collection happens on the dispatcher thread.
            UIDispathHelper.TryEnqueue(() =>
            {
                // Each refresh starts from an empty list, so nothing from an earlier pass is kept,
                // including the camera ball and more-devices entries.
                DeviceModels.Clear();

                /// 获取展示的列表
                var res = _deviceService.GetAllDevices().Where(d => d.CurDeviceType != DeviceType.Car && d.CurDeviceType != DeviceType.Camera)
                                                        .OrderBy(d => d.CurDeviceSynergyStage.State == DeviceSynergyState.None)
                                                        .ThenBy(d => d.CurDeviceType)
                                                        .Take(3)
                                                        .ToList();

                // res leaves out cars and cameras and lists devices whose synergy state is not
                // None first, because false sorts before true. It then orders by device type and
                // keeps at most three. With no devices left the list stays empty, and neither the
                // camera ball nor the more-devices entry is added.
                if (res.Count() > 0)
                {
                    for (var i = 0; i < res.Count(); i++)
                    {
                        DeviceModel item = res[i];
                        // Only RelayCommand instances are wrapped. The proxy replaces the item's
                        // command, so each run of it also reports the click together with the
                        // device's position in this list.
                        if (item.OperationPageCommand is RelayCommand ry)
                        {
                            var proxy = new CommandProxy(item.OperationPageCommand);
                            // A per-iteration copy of i, because the for variable is shared across
                            // iterations; without it, every callback would report the final loop
                            // value.
                            int index = i;
                            proxy.AfterExecute = () =>
                            {
                                Singleton<OneTrackControlCenter>.Instance.OnDeviceClick(item, index);
                            };
                            item.OperationPageCommand = proxy;
                        }

                        DeviceModels.Add(item);
                    }

                    // The camera ball is inserted after the devices so it ends up first, and the
                    // more-devices entry is appended last.
                    AddCameraBall();
                    DeviceModels.Add(this._moreDevice);
                }
            });
        }

        private EnumDefinition.SynergeyActionMode ConvertToggleButtonState<T>(T model) where T : FunctionModel
        {
            // Opening counts as open, so a click while a function is still starting asks to close
            // it.
            if (model.Opened || model.Opening)
            {
                return EnumDefinition.SynergeyActionMode.Close;
            }
            else
            {
                return EnumDefinition.SynergeyActionMode.Open;
            }
        }

        #endregion

        #region 功能按钮快捷键

        [RelayCommand]
        private void OpenDeviceListPage()
        {
            // Opens the device operation sub-panel with the more-devices model; InitResources
            // attaches this command to that same model.
            _mainControlService.ShowSubPanel(EnumDefinition.SubViewType.DeviceOperationView, this._moreDevice);
        }

        /// <summary>
        /// 打开电脑桌面按钮的交互
        /// </summary>
        [RelayCommand]
        private void OpenSmartShareDesktop()
        {
            // Toggles through ConvertToggleButtonState: an opened or opening desktop share is
            // closed, otherwise it is opened. Hotspot and keyboard-mouse sharing below follow the
            // same pattern.
            _aiotService.OpenSmartshareDesktop(this.ConvertToggleButtonState(_openSmartShareDesktop));
        }

        [RelayCommand]
        private void OpenHotSpotShare()
        {
            _aiotService.OpenHotSpot(this.ConvertToggleButtonState(_openHotSpotShare));
        }

        [RelayCommand]
        private void OpenKeyboardMouseShare()
        {
            _aiotService.OpenKeyboardMouseShare(this.ConvertToggleButtonState(_openKeyboardMouseShare));
        }

        [RelayCommand]
        private void OpenSystemOptimization()
        {
            // Launch-only buttons like this one call the service without passing any state, then
            // record the click with OneTrackControlCenter.
            _appCallService.OpenSystemOptimization();
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openSystemOptimization);
        }

        [RelayCommand]
        private void OpenXiaoaiApp()
        {
            _appCallService.OpenXiaoaiApp(null, false);
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openXiaoaiApp);
        }
        [RelayCommand]
        private void OpenPortraitCenter()
        {
            // The meeting assistant toggles request the negation of Opened alone and do not
            // consult Opening, unlike ConvertToggleButtonState; this one records no click.
            _meetingAssistantService.OpenPortraitCenter(!_openPortraitCenter.Opened);
        }

        [RelayCommand]
        private void OpenNoiseReduction()
        {
            _meetingAssistantService.OpenNoiseReduction(!_openNoiseReduction.Opened);
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openNoiseReduction);
        }

        [RelayCommand]
        private void OpenSubtitleTranscription()
        {
            _meetingAssistantService.OpenSubtitleTranscription(!_openSubtitleTranscription.Opened);
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openSubtitleTranscription);
        }

        /// <summary>
        /// 打开投屏小窗按钮的交互
        /// </summary>
        [RelayCommand]
        private void OpenCastscreen()
        {
            // Uses the same open/close conversion as the single-command buttons, and the click is
            // recorded on the cast-screen model whatever state results.
            _castScreenService.OpenCastScreen(this.ConvertToggleButtonState(_openCastscreen));
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openCastscreen);
            LogDebug($"OpenCastscreen->{_openCastscreen.Opened}");
        }

        /// <summary>
        /// 打开投屏小窗按钮的交互
        /// </summary>
        [RelayCommand]
        private void OpenCastscreenList()
        {
            // The secondary action always sends Trigger, whatever the button state, and is tracked
            // under the same cast-screen model as the main toggle.
            _castScreenService.OpenCastScreen(EnumDefinition.SynergeyActionMode.Trigger);
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openCastscreen);
        }

        /// <summary>
        /// 打开投米传小窗的交互
        /// </summary>
        [RelayCommand]
        private void OpenLanviRaWindow()
        {
            // Runs the LanviRa service's own window command, passing ControlCenter as the source.
            _lanviRaService.OpenLanviRaWindowCommand.Execute(EnumDefinition.Source.ControlCenter);
        }

        [RelayCommand]
        private void OpenLanviRaFunc()
        {
            // Requests the inverse of the LanviRa button's Opened state, with ControlCenter as the
            // source; neither LanviRa action records a click.
            _lanviRaService.OpenLanviRa(!_openLanviRa.Opened, EnumDefinition.Source.ControlCenter, 0);
        }

        [RelayCommand]
        private void OpenCalculator()
        {
            _windowsFunctionService.OpenCalculator();
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openCalc);
        }

        [RelayCommand]
        private void OpenNotebook()
        {
            _windowsFunctionService.OpenNotebook();
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openNotebook);
        }

        [RelayCommand]
        private void OpenScreenShot()
        {
            _windowsFunctionService.OpenScreenShot();
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openScreenShot);
        }

        [RelayCommand]
        private void OpenClipboard()
        {
            // Opens the cross-device clipboard window first and then closes the sub window through
            // the main control service, before recording the click.
            _clipboardService.OpenCrossDeviceClipboardWindow(true);
            /// 关闭控制中心
            _mainControlService.CloseSubWindow();
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openClipboard);
        }
        
        [RelayCommand]
        private void OpenBratelixAISearch()
        {
            // The search type is read again when the button is clicked rather than reused from
            // InitButtons. SuperXiaoai launches BratelixAISearchBar.exe from its install
            // directory, and every other type goes through the default search call.
            if (GlobalHelper.GetCurBratelixSearchType() == BratelixSearchType.BratelixSearchType_SuperXiaoai)
            {
                var path = System.IO.Path.Combine(GlobalHelper.GetSuperXiaoaiInstallPath(), "BratelixAISearchBar.exe");
                _windowsFunctionService.OpenBratelixAISearchBar(path);
                LogDebug("Open SuperXiaoai SearchBar: " + path);
            }
            else
            {
                _windowsFunctionService.OpenBratelixAISearch();
            }
            Singleton<OneTrackControlCenter>.Instance.OnButtonClick(_openBratelixAISearch);
            // After the click is recorded, an exposure event is sent with the localized
            // ControlCenter/Text string, which is also logged.
            var strControlCenter = ResourcesHelper.Resources("ControlCenter/Text");
            LogDebug($"strControlCenter = {strControlCenter}");
            Singleton<OneTrackControlCenter>.Instance.OnAISearchExpose(strControlCenter);
        }
        #endregion
    }
}
