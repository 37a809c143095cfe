/*
 * Routes action requests from the native action bridge either to local UI services or to the
 * ModuleController, and reports each result back through
 * ApplicationSideActionBusinessCLRWrapper.OnExecuteActionStatus. Init registers this instance with
 * the bridge, which then calls ExecuteAction with a batch of inputs. Each input's type picks a
 * path: navigation and control actions are answered at once in the batch, while performance-mode
 * and eye-protection actions are sent to the ModuleController as JSON and answered later from its
 * success or failure events. Those asynchronous replies are matched through _pendingRequests,
 * keyed by method name. The replies also update the cached performance mode, charger flag and
 * eye-protection type, which later requests read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using SolleRa;
using SvrCModuleClrWrapper;
using static PcManagerSharedLib.LogHelper;
using PcManagerSharedLib;

namespace PcControlCenter.Services.UI.IxveLin
{
    /// <summary>
    /// Holds mutable state that the ModuleController callbacks and ExecuteAction both read and
    /// write. The instance subscribes to singleton events in its constructor, so it must be
    /// disposed to detach those handlers.
    /// </summary>
    public class ApplicationSideActionService : IApplicationSideActionService, IApplicationSideActionUIWrapper, IBaseUIService, IDisposable
    {
        /// <summary>
        /// Resolved once, when the instance is constructed. The three AIOT control actions
        /// dereference it with the null-forgiving operator.
        /// </summary>
        private IAiotService? _aiotService = IocHelper.Services.GetService<IAiotService>();
        
        /// <summary>
        /// Key is the ModuleController method name, so only one request per method can be
        /// outstanding. A second request for the same method replaces the first, and only the later
        /// caller gets the reply. The tuple carries the ids echoed in the reply plus a
        /// method-specific integer. For set_workLoad_mode that integer is the requested mode, and
        /// for set_eye_protection_type it is the requested on/off (1 or 0). The other methods store
        /// -1 or 0 and never read it.
        /// </summary>
        private Dictionary<string, (string ClientRequestId, string ActionRequestId, int SetStatus)> _pendingRequests = new();
        /// <summary>
        /// Becomes true once a mode is learned from a get reply, a successful set or a change
        /// event. Until then get_performance_mode queries the module instead of answering from
        /// _currentPerformanceMode.
        /// </summary>
        private bool _performanceModeInitialized = false;
        /// <summary>
        /// Sent as the type parameter of every set_eye_protection_type request. It comes from the
        /// registry during Init and from data.type in set replies, and stays 0 if neither supplies
        /// a value.
        /// </summary>
        private int _eyeProtectionType = 0;
        
        /// <summary>
        /// Methods that OnModuleControllerSuccess accepts even when no pending request exists. This
        /// lets unsolicited notifications, such as mode changes or eye-protection changes made
        /// elsewhere, still update the cached state.
        /// </summary>
        private readonly string[] registerMethods = new[]
        {
            "register_ac_power_status",
            "register_workLoad_mode_change",
            "set_eye_protection_type"
        };
        private bool _disposed = false;
        
        /// <summary>
        /// Cached mode that marks the selected entry in every mode list sent back. It starts as
        /// Smart until the module reports or confirms a mode.
        /// </summary>
        private EnumDefinition.PerformanceMode _currentPerformanceMode = EnumDefinition.PerformanceMode.Smart;
        /// <summary>
        /// True unless a get_workLoad_mode_decepticon_enable reply reports an enable value other
        /// than 1. Together with the Win32 power mode, it decides whether the AC list or the
        /// battery list of modes applies.
        /// </summary>
        private bool _isStandardCharger = true;
        
        /// <summary>
        /// Any action whose key appears here goes through ExecuteWebAction; every other action goes
        /// through ExecuteControlAction. The value is the integer intent posted to the web layer.
        /// The four performance-mode and eye-protection keys are intercepted before the lookup, so
        /// their values are never posted.
        /// </summary>
        private Dictionary<string, int> webActions = new Dictionary<string, int>()
        {
            { "jump_tools_page", 20 },
            { "jump_driver_manager_page", 3 },
            { "jump_rubbish_cleaner", 21 },
            { "jump_system_accelerate", 23 },
            { "jump_battery_management", 18 },
            { "performance_mode", 25 },
            { "get_performance_mode", 25 },
            { "jump_replacement_assistant", 28 },
            { "jump_remote_control", 29 },
            { "jump_feedback_page", 30 },
            { "jump_submit_feedback_page", 31 },
            { "jump_setting_page", 32 },
            { "jump_detailed_parameter_information_page", 33 },
            { "jump_about_page", 34 },
            { "check_update", 35 },
            { "jump_interconnect", 36 },
            { "eye_protection_switch", 2 },
            { "get_eye_protection_switch", 2 },
            { "jump_eye_protection_page", 0 }
        };

        /// <summary>
        /// ModuleController is a process-wide singleton, so its events hold a reference to this
        /// instance until Dispose removes the handlers.
        /// </summary>
        public ApplicationSideActionService()
        {
            ModuleController.GetInstance().OnSuccessEvent += OnModuleControllerSuccess;
            ModuleController.GetInstance().OnFailureEvent += OnModuleControllerFailure;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose pattern. Only the explicit Dispose path (disposing == true) detaches
        /// the events and clears pending requests. The finalizer path just sets the flag, and
        /// repeated calls do nothing once _disposed is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // 取消事件订阅
                    ModuleController.GetInstance().OnSuccessEvent -= OnModuleControllerSuccess;
                    ModuleController.GetInstance().OnFailureEvent -= OnModuleControllerFailure;
                    
                    _pendingRequests.Clear();
                }
                _disposed = true;
            }
        }

        ~ApplicationSideActionService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the public method, so calls through
        /// either interface share the same logic.
        /// </summary>
        void IApplicationSideActionUIWrapper.ExecuteAction(IEnumerable<TargetInputWrapper> target_inputs)
            => ExecuteAction(target_inputs);

        /// <summary>
        /// Processes the whole batch and then sends one combined status list for the actions that
        /// finish synchronously. Actions that wait on the ModuleController add nothing here, and
        /// their answer goes out later in a separate OnExecuteActionStatus call. If every input was
        /// asynchronous, the list stays empty and nothing is sent from this method.
        /// </summary>
        public void ExecuteAction(IEnumerable<TargetInputWrapper> target_inputs)
        {
            var outputs = new List<TargetOutputWrapper>();
            foreach (var item in target_inputs)
            {
                LogDebug($"ExecuteAction type is {item.type}");
                // GetTypeAction throws on a type without a '/' followed later by ']'. There is no
                // catch here, so such an input stops the rest of the batch.
                var type = GetTypeAction(item.type);
                if (webActions.ContainsKey(type))
                {
                    ExecuteWebAction(type, item, outputs);
                }
                else
                {
                    ExecuteControlAction(outputs, item, type);
                }
            }
            
            LogDebug($"OnExecuteActionStatus outputs count {outputs?.Count}");
            // An empty list means every action is still waiting on the module, or every action
            // failed before producing output. Either way, sending an empty status list is skipped.
            if (outputs == null || outputs.Count == 0)
            {
                return;
            }
            foreach (var output in outputs)
            {
                LogDebug($"OnExecuteActionStatus output - target_code: {output.target_code}, client_request_id: {output.client_request_id}, target_response_id: {output.target_response_id}, target_out: {output.target_out}");
            }
            // All synchronous results of the batch are reported in a single call, in input order.
            ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
        }

        
        public void IsSupportAction()
        {
        }
        
        /// <summary>
        /// Order matters. Once the bridge holds this instance, it can start delivering
        /// ExecuteAction calls. The eye-protection type is read afterwards, so a switch request
        /// arriving in between would use the default type 0.
        /// </summary>
        public void Init()
        {
            LogDebug("Init SetApplicationSideActionUIWrapperPtr");
            ApplicationSideActionBusinessCLRWrapper.GetInstance().SetApplicationSideActionUIWrapperPtr(this);
            InitializeEyeProtectionTypeFromRegistry();
        }
        public void HandleActionChanged()
        {
            LogDebug($"HandleActionChanged NotifyActionChanged");
            ApplicationSideActionBusinessCLRWrapper.GetInstance().NotifyActionChanged();
        }
        
        
        /// <summary>
        /// Asks the module whether the charger counts as standard, and the reply sets
        /// _isStandardCharger. The pending entry has empty ids because the reply goes to no caller;
        /// it exists only so the success callback's filter lets the reply through. This method also
        /// runs again whenever a register_ac_power_status notification arrives.
        /// </summary>
        public void InitializeChargerStatus()
        {
            try
            {
                var method = "get_workLoad_mode_decepticon_enable";
                _pendingRequests[method] = (string.Empty, string.Empty, -1);

                var intentData = new { Method = method, Params = new { } };
                var jsonStr = System.Text.Json.JsonSerializer.Serialize(intentData);
                ModuleController.GetInstance().Execute(jsonStr, -1);
                
                LogDebug("InitializeChargerStatus: called get_workLoad_mode_decepticon_enable");
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "InitializeChargerStatus Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Opens local UI features directly through services from the container or through the
        /// messenger. The input's payload is ignored.
        /// </summary>
        private void ExecuteControlAction(List<TargetOutputWrapper> outputs, TargetInputWrapper item, string action)
        {
            switch (action)
            {
                case "jump_device_center":
                    // Opens the device operation sub-panel with a MoreDeviceModel that has no icon
                    // path.
                    IocHelper.Services.GetService<IMainControlService>()!.ShowSubPanel(EnumDefinition.SubViewType.DeviceOperationView, new MoreDeviceModel { IconPath = null });
                    break;
                case "jump_miracast":
                    IocHelper.Services.GetService<IMiracastService>()!.OpenCastScreen(EnumDefinition.SynergeyActionMode.Trigger);
                    break;
                case "jump_drop":
                    IocHelper.Services.GetService<ILanviRaService>()!.OpenLanviRaWindowCommand.Execute(EnumDefinition.Source.Client);
                    break;
                case "jump_smart_share_desktop":
                    _aiotService!.OpenSmartshareDesktop(EnumDefinition.SynergeyActionMode.Trigger);
                    break;
                case "jump_hot_spot":
                    _aiotService!.OpenHotSpot(EnumDefinition.SynergeyActionMode.Trigger);
                    break;
                case "jump_keyboard_mouse_share":
                    _aiotService!.OpenKeyboardMouseShare(EnumDefinition.SynergeyActionMode.Trigger);
                    break;
                case "jump_performance_optimization":
                    // Performance optimization is delegated to whichever recipient handles
                    // HandleTurboAction messages under the shared token.
                    var boostMessage = new CommonBusinessMessage
                    {
                        CurBusinessType = CommonBusinessMessage.BusinessType.HandleTurboAction,
                    };
                    WeakReferenceMessenger.Default.Send(boostMessage, CommonBusinessMessage.MessageToke);
                    break;
                // An unmatched action is only logged and is still reported below.
                default:
                    LogDebug("未匹配到Action");
                    break;
            }
            // Runs after the switch for every control action, matched or not, so each one reports
            // code 0 and status 0.
            AddOutput(outputs, 0, item, 0);
        }

        /// <summary>
        /// The four stateful actions each have their own handler. Any other key is posted as its
        /// mapped intent. An exception here is logged and adds no output, so the caller gets no
        /// reply for that input.
        /// </summary>
        private void ExecuteWebAction(string action, TargetInputWrapper item, List<TargetOutputWrapper> outputs)
        {
            try
            {
                if (action == "performance_mode")
                {
                    ExcutePerformanceMode(outputs, item);
                    return;
                }
                
                if (action == "get_performance_mode")
                {
                    ExecuteGetPerformanceMode(item, outputs);
                    return;
                }

                if (action == "eye_protection_switch")
                {
                    ExecuteEyeProtectionSwitch(item, outputs);
                    return;
                }

                if (action == "get_eye_protection_switch")
                {
                    ExecuteGetEyeProtectionSwitch(item, outputs);
                    return;
                }

                var intent = webActions[action];
                PostWebIntent(intent, outputs, item);
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "ExecuteWebAction Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Validates the requested mode against the cached mode and the current power source before
        /// asking the module to switch. Each rejection adds an output whose mode list still marks
        /// _currentPerformanceMode, not the requested mode. A null payload or one without a "type"
        /// key returns with no output at all.
        /// </summary>
        private void ExcutePerformanceMode(List<TargetOutputWrapper> outputs, TargetInputWrapper item)
        {
            try
            {
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(item.@in);
                if(jsonNode == null)
                    return;

                if (!jsonNode.AsObject().ContainsKey("type"))
                    return;
                var modeType = jsonNode["type"]!.GetValue<string>();
                var mode = modeType.FromDescription();
                
                // The check treats a Smart result whose input text is not Smart's own description
                // as an unrecognized mode. Such a request is rejected with code and status -1.
                if (mode == EnumDefinition.PerformanceMode.Smart && modeType != EnumDefinition.PerformanceMode.Smart.GetDescription())
                {
                    LogDebug($"ExcutePerformanceMode invalid mode: {modeType}");
                    var errorOutput = BuildPerformanceModeOutputWithList(
                        (TargetCodeWrapper)(-1),
                        item.client_request_id,
                        item.action_request_id,
                        -1);
                    outputs.Add(errorOutput);
                    LogDebug($"ExcutePerformanceMode output - target_code: {errorOutput.target_code}, client_request_id: {errorOutput.client_request_id}, target_response_id: {errorOutput.target_response_id}, target_out: {errorOutput.target_out}");
                    return;
                }
                
                // 如果已经是该模式且已初始化,直接返回
                if (_performanceModeInitialized && _currentPerformanceMode == mode)
                {
                    LogDebug($"ExcutePerformanceMode already in mode: {modeType}, no need to switch");
                    var alreadyOutput = BuildPerformanceModeOutputWithList(
                        (TargetCodeWrapper)(-10),
                        item.client_request_id,
                        item.action_request_id,
                        -10);
                    outputs.Add(alreadyOutput);
                    LogDebug($"ExcutePerformanceMode output - target_code: {alreadyOutput.target_code}, client_request_id: {alreadyOutput.client_request_id}, target_response_id: {alreadyOutput.target_response_id}, target_out: {alreadyOutput.target_out}");
                    return;
                }
                
                // The power-source rule uses GetCurrentPowerMode() == 1 together with
                // _isStandardCharger, the same test BuildPerformanceModeList uses. This keeps the
                // allowed modes in line with the list the caller sees.
                int powerStatus = Win32Helper.GetCurrentPowerMode();
                LogDebug($"ExcutePerformanceMode mode: {modeType}({(int)mode}), powerStatus: {powerStatus}, isStandardCharger: {_isStandardCharger}");
                
                // 校验：静音模式和激昂模式需要电源模式
                if (mode == EnumDefinition.PerformanceMode.Quiet || mode == EnumDefinition.PerformanceMode.Fierce)
                {
                    // Quiet and Fierce need powerStatus 1 and a standard charger. For example, on
                    // AC with _isStandardCharger false, Quiet is refused with -501 even though the
                    // machine is plugged in.
                    if (powerStatus != 1 || !_isStandardCharger)
                    {
                        LogDebug($"ExcutePerformanceMode mode {modeType} requires power mode");
                        var errorOutput = BuildPerformanceModeOutputWithList(
                            (TargetCodeWrapper)(-501),
                            item.client_request_id,
                            item.action_request_id,
                            -501);
                        outputs.Add(errorOutput);
                        LogDebug($"ExcutePerformanceMode output - target_code: {errorOutput.target_code}, client_request_id: {errorOutput.client_request_id}, target_response_id: {errorOutput.target_response_id}, target_out: {errorOutput.target_out}");
                        return;
                    }
                }
                
                // 校验：至尊模式和省电模式需要电池模式
                if (mode == EnumDefinition.PerformanceMode.Extreme || mode == EnumDefinition.PerformanceMode.PowerSave)
                {
                    // The reverse rule for Extreme and PowerSave: -502 only when on AC with a
                    // standard charger. For example, powerStatus 1 with a non-standard charger
                    // lets Extreme through.
                    if (powerStatus == 1 && _isStandardCharger)
                    {
                        LogDebug($"ExcutePerformanceMode mode {modeType} requires battery mode");
                        var errorOutput = BuildPerformanceModeOutputWithList(
                            (TargetCodeWrapper)(-502),
                            item.client_request_id,
                            item.action_request_id,
                            -502);
                        outputs.Add(errorOutput);
                        LogDebug($"ExcutePerformanceMode output - target_code: {errorOutput.target_code}, client_request_id: {errorOutput.client_request_id}, target_response_id: {errorOutput.target_response_id}, target_out: {errorOutput.target_out}");
                        return;
                    }
                }
                
                // 保存请求到字典（使用set_workLoad_mode作为key）
                var method = "set_workLoad_mode";
                // The requested mode is stored as its integer value.
                // HandleSetPerformanceModeSuccess converts it back with FromValue to update the
                // cache once the module confirms.
                _pendingRequests[method] = (item.client_request_id, item.action_request_id, (int)mode);
                
                LogDebug($"ExcutePerformanceMode saved pending request: method={method}, client_request_id={item.client_request_id}, action_request_id={item.action_request_id}, mode={mode}");
                
                // 设置性能模式
                var intentData = new
                {
                    Method = method,
                    Params = new
                    {
                        mode = (int)mode
                    }
                };
                var jsonStr = System.Text.Json.JsonSerializer.Serialize(intentData);
                // The answer arrives through OnModuleControllerSuccess or
                // OnModuleControllerFailure, not through outputs.
                ModuleController.GetInstance().Execute(jsonStr, -1);
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "ExcutePerformanceMode Exception: " + ex.Message);
                // The target code is -1 here while the status is -2, so these two fields carry
                // different values in the exception case.
                var errorOutput = BuildPerformanceModeOutputWithList(
                    (TargetCodeWrapper)(-1),
                    item.client_request_id,
                    item.action_request_id,
                    -2);
                outputs.Add(errorOutput);
                LogDebug($"ExcutePerformanceMode output - target_code: {errorOutput.target_code}, client_request_id: {errorOutput.client_request_id}, target_response_id: {errorOutput.target_response_id}, target_out: {errorOutput.target_out}");
            }
        }

        /// <summary>
        /// Answers from the cache once a mode is known, otherwise queries the module. The cached
        /// answer is sent right away through BuildPerformanceModeOutput, separately from and before
        /// the batch list that ExecuteAction sends.
        /// </summary>
        private void ExecuteGetPerformanceMode(TargetInputWrapper item, List<TargetOutputWrapper> outputs)
        {
            try
            {
                // 如果已经初始化过,直接使用缓存的mode构建列表
                if (_performanceModeInitialized)
                {
                    BuildPerformanceModeOutput(item.client_request_id, item.action_request_id, _currentPerformanceMode);
                    LogDebug("ExecuteGetPerformanceMode using cached mode: " + _currentPerformanceMode.GetDescription());
                    return;
                }
                
                var method = "get_workLoad_mode";
                // The -1 third field is a placeholder; the get reply handlers discard it.
                _pendingRequests[method] = (item.client_request_id, item.action_request_id, -1);

                LogDebug($"ExecuteGetPerformanceMode saved pending request: method={method}, client_request_id={item.client_request_id}, action_request_id={item.action_request_id}");

                var intentData = new { Method = method, Params = new { } };
                var jsonStr = System.Text.Json.JsonSerializer.Serialize(intentData);
                ModuleController.GetInstance().Execute(jsonStr, -1);
            }
            catch (Exception ex)
            {
                LogHelper.Error("ApplicationSideActionService", "ExecuteGetPerformanceMode Exception: " + ex.Message);
                var errorOutput = BuildPerformanceModeOutputWithList(
                    (TargetCodeWrapper)(-1),
                    item.client_request_id,
                    item.action_request_id,
                    -1);
                outputs.Add(errorOutput);
                LogDebug($"ExecuteGetPerformanceMode output - target_code: {errorOutput.target_code}, client_request_id: {errorOutput.client_request_id}, target_response_id: {errorOutput.target_response_id}, target_out: {errorOutput.target_out}");
            }
        }

        /// <summary>
        /// Builds the three-entry list the caller shows as mode choices, reading the power source
        /// fresh on each call. Smart appears in both sets. For example, on AC with a standard
        /// charger and mode Fierce, the result is Quiet(false), Smart(false), Fierce(true). If mode
        /// belongs to the other set, such as Extreme on AC, no entry is selected.
        /// </summary>
        private List<object> BuildPerformanceModeList(EnumDefinition.PerformanceMode mode)
        {
            var result = new List<object>();
            
            bool isPowerMode = Win32Helper.GetCurrentPowerMode() == 1 && _isStandardCharger;
            
            if (isPowerMode)
            {
                var powerModes = new[] {
                    EnumDefinition.PerformanceMode.Quiet,
                    EnumDefinition.PerformanceMode.Smart,
                    EnumDefinition.PerformanceMode.Fierce
                };
                foreach (var pm in powerModes)
                {
                    result.Add(new Dictionary<string, object>
                    {
                        { "value", pm.GetDescription() },
                        { "selected", mode == pm }
                    });
                }
            }
            else
            {
                var batteryModes = new[] {
                    EnumDefinition.PerformanceMode.PowerSave,
                    EnumDefinition.PerformanceMode.Smart,
                    EnumDefinition.PerformanceMode.Extreme
                };
                foreach (var bm in batteryModes)
                {
                    result.Add(new Dictionary<string, object>
                    {
                        { "value", bm.GetDescription() },
                        { "selected", mode == bm }
                    });
                }
            }
            
            return result;
        }

        /// <summary>
        /// Used for rejections and errors. The caller supplies code and status, and the list always
        /// marks the cached mode, so the caller sees what is still active.
        /// </summary>
        private TargetOutputWrapper BuildPerformanceModeOutputWithList(
            TargetCodeWrapper targetCode,
            string clientRequestId,
            string actionRequestId,
            int status)
        {
            var outData = new { status = status, data = BuildPerformanceModeList(_currentPerformanceMode) };
            return new TargetOutputWrapper
            {
                target_code = targetCode,
                client_request_id = clientRequestId,
                target_response_id = actionRequestId,
                target_out = System.Text.Json.JsonSerializer.Serialize(outData)
            };
        }
        
        /// <summary>
        /// Success reply with code 0 and status 0 for the given mode. It is sent immediately as a
        /// one-item list rather than added to a batch, because it runs both from ExecuteAction and
        /// from module callbacks.
        /// </summary>
        private void BuildPerformanceModeOutput(
            string clientRequestId,
            string actionRequestId,
            EnumDefinition.PerformanceMode mode)
        {
            var outData = new { status = 0, data = BuildPerformanceModeList(mode) };
            var output = new TargetOutputWrapper
            {
                target_code = (TargetCodeWrapper)0,
                client_request_id = clientRequestId,
                target_response_id = actionRequestId,
                target_out = System.Text.Json.JsonSerializer.Serialize(outData)
            };

            var outputs = new List<TargetOutputWrapper> { output };

            LogDebug($"BuildPerformanceModeOutput - client_request_id: {clientRequestId}, actionRequestId: {actionRequestId}, mode: {mode.GetDescription()}({(int)mode}), target_out: {output.target_out}");
            ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
        }

        /// <summary>
        /// Runs on whatever thread the ModuleController raises its event. It drops any method with
        /// no pending entry that is also not a registered notification, so unrelated module traffic
        /// is ignored.
        /// </summary>
        private void OnModuleControllerSuccess(String method, String response, long query_id)
        {
            try
            {
                if (!_pendingRequests.ContainsKey(method) && !registerMethods.Any(m => m == method))
                {
                    return;
                }
                LogDebug($"OnModuleControllerSuccess method: {method}, response: {response}, query_id: {query_id}");
                
                switch (method)
                {
                    case "get_workLoad_mode":
                        HandleGetPerformanceModeSuccess(method, response);
                        break;
                    case "set_workLoad_mode":
                        HandleSetPerformanceModeSuccess(method, response);
                        break;
                    case "get_workLoad_mode_decepticon_enable":
                        HandleGetWorkLoadModeDeceptionEnableSuccess(method, response);
                        break;
                    case "register_ac_power_status":
                        // An AC power change only triggers a fresh charger query. The mode list is
                        // rebuilt from the new power state on the next request.
                        InitializeChargerStatus();
                        break;
                    // Handles both replies to this service's own switch requests and unsolicited
                    // notifications, since this method is in registerMethods.
                    case "set_eye_protection_type":
                        HandleSetEyeProtectionTypeSuccess(method, response);
                        break;
                    case "get_eye_protection":
                        HandleGetEyeProtectionSuccess(method, response);
                        break;
                    case "register_workLoad_mode_change":
                        HandleWorkLoadModeChange(response);
                        break;
                    default:
                        LogDebug($"OnModuleControllerSuccess: unhandled method '{method}'");
                        break;
                }
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "OnModuleControllerSuccess Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the mode from data.mode, unlike the get reply, which reads a root-level mode. This
        /// updates the cache without replying to anyone, so later get requests are answered from
        /// it.
        /// </summary>
        private void HandleWorkLoadModeChange(string response)
        {
            try
            {
                LogDebug($"HandleWorkLoadModeChange response: {response}");
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(response);
                var modeValue = jsonNode!["data"]!["mode"]!.GetValue<int>();
                var mode = modeValue.FromValue();
                _currentPerformanceMode = mode;
                _performanceModeInitialized = true;
                LogDebug($"HandleWorkLoadModeChange updated _currentPerformanceMode to: {mode.GetDescription()}({modeValue})");
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "HandleWorkLoadModeChange Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the success path, no exception is made for registered notification methods. A
        /// failure is handled only when a request for that method is pending.
        /// </summary>
        private void OnModuleControllerFailure(String method, int error_code, String error_msg, long query_id)
        {
            LogDebug($"OnModuleControllerFailure method: {method}, error_code: {error_code}, error_msg: {error_msg}, query_id: {query_id}");
            try
            {
                if (!_pendingRequests.ContainsKey(method) && !_pendingRequests.ContainsKey(method))
                {
                    LogDebug($"OnModuleControllerFailure: method '{method}' not found in pending requests, ignoring");
                    return;
                }

                switch (method)
                {
                    case "get_workLoad_mode":
                        HandleGetPerformanceModeFailure(method, error_code, error_msg);
                        break;
                    case "set_workLoad_mode":
                        HandleSetPerformanceModeFailure(method, error_code, error_msg);
                        break;
                    case "set_eye_protection_type":
                        HandleSetEyeProtectionFailure(method, error_code, error_msg);
                        break;
                    case "get_eye_protection":
                        HandleGetEyeProtectionFailure(method, error_code, error_msg);
                        break;
                    default:
                        LogDebug($"OnModuleControllerFailure: unhandled method '{method}'");
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("ApplicationSideActionService", "OnModuleControllerFailure Exception: " + ex.Message);
            }
        }
        
        /// <summary>
        /// The pending entry is removed whether parsing succeeds or not. On a parse error, the
        /// caller still receives status 0 with the previously cached mode selected.
        /// </summary>
        private void HandleGetPerformanceModeSuccess(string method, string response)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, _) = pending;
                
                try
                {
                    var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(response);
                    // Expects a root-level integer "mode"; a missing key throws and falls into the
                    // catch below.
                    var mode = jsonNode!["mode"]!.GetValue<int>();
                    var performanceMode = mode.FromValue();
                    
                    _currentPerformanceMode = performanceMode;
                    _performanceModeInitialized = true;
                    
                    BuildPerformanceModeOutput(clientRequestId, actionRequestId, performanceMode);
                    LogDebug("HandleGetPerformanceModeSuccess success, current mode: " + performanceMode.GetDescription() + ", cache updated");
                }
                catch (Exception ex)
                {
                    LogHelper.Error("ApplicationSideActionService", "HandleGetPerformanceModeSuccess parse response error: " + ex.Message);
                    BuildPerformanceModeOutput(clientRequestId, actionRequestId, _currentPerformanceMode);
                }
                
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleGetPerformanceModeSuccess: method '" + method + "' not found in pending requests");
            }
        }
        
        /// <summary>
        /// The caller gets code and status -1 with the cached mode marked, so the UI keeps showing
        /// the last known selection.
        /// </summary>
        private void HandleGetPerformanceModeFailure(string method, int error_code, string error_msg)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, _) = pending;
                
                // 失败时直接使用缓存的mode构建输出,不读取注册表
                LogDebug($"HandleGetPerformanceModeFailure: method={method}, error_code={error_code}, error_msg={error_msg}, returning cached mode list");
                
                var outData = new { status = -1, data = BuildPerformanceModeList(_currentPerformanceMode) };
                var output = new TargetOutputWrapper
                {
                    target_code = (TargetCodeWrapper)(-1),
                    client_request_id = clientRequestId,
                    target_response_id = actionRequestId,
                    target_out = JsonSerializer.Serialize(outData)
                };
                
                var outputs = new List<TargetOutputWrapper> { output };
                ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleGetPerformanceModeFailure: method '" + method + "' not found in pending requests");
            }
        }

        /// <summary>
        /// Only enable == 1 counts as a standard charger; any other integer clears the flag. A
        /// malformed reply is logged and leaves the previous value, which is true at startup.
        /// </summary>
        private void HandleGetWorkLoadModeDeceptionEnableSuccess(string method, string response)
        {
            LogDebug("HandleGetWorkLoadModeDeceptionEnableSuccess method: " + method + ", response: " + response);
            try
            {
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(response);
                var enable = jsonNode!["data"]!["enable"]!.GetValue<int>();
                _isStandardCharger = enable == 1;
                LogDebug($"HandleGetWorkLoadModeDeceptionEnableSuccess enable: {enable}, _isStandardCharger: {_isStandardCharger}");
            }
            catch (Exception ex)
            {
                LogHelper.Error("ApplicationSideActionService", "HandleGetWorkLoadModeDeceptionEnableSuccess Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads data.result to decide whether the switch happened. Either way the caller receives
        /// code 0 and status 0, and the outcome shows only in which mode is selected. For example,
        /// with cache Smart and request Fierce, result 1 moves the cache to Fierce and marks
        /// Fierce. Result 0 keeps Smart marked.
        /// </summary>
        private void HandleSetPerformanceModeSuccess(string method, string response)
        {
            LogDebug($"HandleSetPerformanceModeSuccess pending requests count: {_pendingRequests.Count}");
            
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, setStatus) = pending;
                var setMode = setStatus.FromValue();
                
                try
                {
                    var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(response);
                    var result = jsonNode!["data"]!["result"]!.GetValue<int>();

                    // Only a result of exactly 0 counts as a refusal; any other value is taken as
                    // success.
                    if (result == 0)
                    {
                        // 设置失败,返回原来的mode
                        LogDebug("HandleSetPerformanceModeSuccess: set failed, keeping current mode: " + _currentPerformanceMode.GetDescription());
                        BuildPerformanceModeOutput(clientRequestId, actionRequestId, _currentPerformanceMode);
                    }
                    else
                    {
                        // 设置成功,更新缓存的mode
                        _currentPerformanceMode = setMode;
                        _performanceModeInitialized = true;
                        LogDebug("HandleSetPerformanceModeSuccess: set success, updated cache to: " + setMode.GetDescription());
                        BuildPerformanceModeOutput(clientRequestId, actionRequestId, setMode);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("ApplicationSideActionService", "HandleSetPerformanceModeSuccess parse response error: " + ex.Message);
                    BuildPerformanceModeOutput(clientRequestId, actionRequestId, _currentPerformanceMode);
                }
                
                _pendingRequests.Remove(method);
                LogDebug($"HandleSetPerformanceModeSuccess removed pending request: method={method}");
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleSetPerformanceModeSuccess: method '" + method + "' not found in pending requests");
                LogHelper.Error("ApplicationSideActionService", "HandleSetPerformanceModeSuccess: pending requests keys: " + string.Join(", ", _pendingRequests.Keys));
            }
        }
        
        /// <summary>
        /// The stored mode is ignored. The reply reports code and status -1 with the unchanged
        /// cached mode marked.
        /// </summary>
        private void HandleSetPerformanceModeFailure(string method, int error_code, string error_msg)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, setStatus) = pending;
                // 失败时返回 -1
                LogDebug($"HandleSetPerformanceModeFailure: set failed, keeping current mode: {_currentPerformanceMode.GetDescription()}");
                
                var outData = new { status = -1, data = BuildPerformanceModeList(_currentPerformanceMode) };
                var output = new TargetOutputWrapper
                {
                    target_code = (TargetCodeWrapper)(-1),
                    client_request_id = clientRequestId,
                    target_response_id = actionRequestId,
                    target_out = JsonSerializer.Serialize(outData)
                };
                
                var outputs = new List<TargetOutputWrapper> { output };
                ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleSetPerformanceModeFailure: method '" + method + "' not found in pending requests");
            }
        }

        /// <summary>
        /// Posts the intent through the weak-reference messenger under the shared token. Success is
        /// reported as soon as the message is sent, not when the web side finishes acting on it.
        /// </summary>
        private void PostWebIntent(int intent, List<TargetOutputWrapper> outputs, TargetInputWrapper item)
        {
            LogDebug("PostWebIntent intent is " + intent);
            var boostMessage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.PostToWebIntent,
                Param = intent.ToString()
            };
            WeakReferenceMessenger.Default.Send(boostMessage, CommonBusinessMessage.MessageToke);
            AddOutput(outputs, (TargetCodeWrapper)0, item, 0);
        }

        /// <summary>
        /// Builds the minimal reply whose target_out is only {"status":N}. The input's
        /// action_request_id is echoed as target_response_id.
        /// </summary>
        private void AddOutput(List<TargetOutputWrapper> outputs, TargetCodeWrapper targetCode, TargetInputWrapper item, int status)
        {
            LogDebug($"AddOutput - target_code: {targetCode}, client_request_id: {item.client_request_id}, target_response_id: {item.action_request_id}, status: {status}");
            var output = new TargetOutputWrapper
            {
                target_code = targetCode,
                client_request_id = item.client_request_id,
                target_response_id = item.action_request_id,
                target_out = JsonSerializer.Serialize(new { status })
            };
            outputs.Add(output);
        }

        /// <summary>
        /// Takes the text between the last '/' and the first ']' after it. For example,
        /// "a/b/jump_about_page]x" has its last slash at index 3 and ']' at index 19, so it yields
        /// Substring(4, 15) = "jump_about_page".
        /// </summary>
        private string GetTypeAction(string type)
        {
            var lastSlashIndex = type.LastIndexOf('/');
            var firstClosingBracketIndex = type.IndexOf(']', lastSlashIndex);
            return type.Substring(lastSlashIndex + 1, firstClosingBracketIndex - lastSlashIndex - 1);
        }
        

        private void LogDebug(string message)
        {
            LogHelper.Debug("ApplicationSideActionService", message);
        }

        /// <summary>
        /// Sends the on/off request with the current _eyeProtectionType and waits for the module's
        /// reply. A payload that is null or has no "enable" key is answered at once with -2. A
        /// non-boolean "enable" throws and is answered with -1.
        /// </summary>
        private void ExecuteEyeProtectionSwitch(TargetInputWrapper item, List<TargetOutputWrapper> outputs)
        {
            try
            {
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(item.@in);
                if (jsonNode == null || !jsonNode.AsObject().ContainsKey("enable"))
                {
                    AddOutput(outputs, (TargetCodeWrapper)(-2), item, -2);
                    return;
                }

                var enable = jsonNode["enable"]!.GetValue<bool>();
                LogDebug($"ExecuteEyeProtectionSwitch enable: {enable}, type: {_eyeProtectionType}");

                var method = "set_eye_protection_type";
                // The requested on/off is kept as 1 or 0. HandleSetEyeProtectionTypeSuccess echoes
                // it in the change broadcast.
                _pendingRequests[method] = (item.client_request_id, item.action_request_id, enable ? 1 : 0);

                var intentData = new
                {
                    Method = method,
                    Params = new
                    {
                        onOff = enable ? 1 : 0,
                        type = _eyeProtectionType
                    }
                };
                var jsonStr = System.Text.Json.JsonSerializer.Serialize(intentData);
                ModuleController.GetInstance().Execute(jsonStr, -1);
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "ExecuteEyeProtectionSwitch Exception: " + ex.Message);
                AddOutput(outputs, (TargetCodeWrapper)(-1), item, -1);
            }
        }

        /// <summary>
        /// The query has no parameters. The answer, or -1 on failure, goes out later from the
        /// module callbacks; only an exception while sending adds a -1 output here.
        /// </summary>
        private void ExecuteGetEyeProtectionSwitch(TargetInputWrapper item, List<TargetOutputWrapper> outputs)
        {
            try
            {
                var method = "get_eye_protection";
                _pendingRequests[method] = (item.client_request_id, item.action_request_id, 0);
                var intentData = new { Method = method, Params = new { } };
                var jsonStr = System.Text.Json.JsonSerializer.Serialize(intentData);
                ModuleController.GetInstance().Execute(jsonStr, -1);
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "ExecuteGetEyeProtectionSwitch Exception: " + ex.Message);
                AddOutput(outputs, (TargetCodeWrapper)(-1), item, -1);
            }
        }

        /// <summary>
        /// Loads the type value from the current user's registry so that the first switch request
        /// uses the stored type. A missing key or value leaves 0. A value that does not parse as an
        /// integer throws inside the try, so the error is logged and the type keeps its previous
        /// value.
        /// </summary>
        private void InitializeEyeProtectionTypeFromRegistry()
        {
            try
            {
                using (RegistryKey? key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\MI\SvrCModule"))
                {
                    if (key != null)
                    {
                        object? value = key.GetValue("dynamicEyeProtection");
                        if (value != null)
                        {
                            var type = int.Parse(value.ToString()!);
                            _eyeProtectionType = type;
                            LogDebug($"InitializeEyeProtectionTypeFromRegistry: initialized _eyeProtectionType to: {type}");
                        }
                        else
                        {
                            LogDebug("InitializeEyeProtectionTypeFromRegistry: key not found, using default type = 0");
                        }
                    }
                    else
                    {
                        LogDebug("InitializeEyeProtectionTypeFromRegistry: registry key not found, using default type = 0");
                    }
                }
            }
            catch (Exception ex)
            {
                Error("ApplicationSideActionService", "InitializeEyeProtectionTypeFromRegistry Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Updates the type only when the reply has data.type. If a local request is pending, it
        /// then answers that caller and broadcasts the change; otherwise the reply is treated as a
        /// notification from elsewhere and only the cache changes.
        /// </summary>
        private void HandleSetEyeProtectionTypeSuccess(string method, string response)
        {
            try
            {
                var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(response);
                int type = 0;
                if (jsonNode!.AsObject().ContainsKey("data") && jsonNode["data"]!.AsObject().ContainsKey("type"))
                {
                    type = jsonNode["data"]!["type"]!.GetValue<int>();
                    _eyeProtectionType = type;
                    LogDebug($"HandleSetEyeProtectionTypeSuccess updated _eyeProtectionType to: {type}");
                }

                if (_pendingRequests.TryGetValue(method, out var pending))
                {
                    var (clientRequestId, actionRequestId, setOnOff) = pending;
                    var output = new TargetOutputWrapper
                    {
                        target_code = (TargetCodeWrapper)0,
                        client_request_id = clientRequestId,
                        target_response_id = actionRequestId,
                        target_out = JsonSerializer.Serialize(new { status = 0 })
                    };
                    var outputs = new List<TargetOutputWrapper> { output };
                    // The caller is answered before the broadcast, so a failure while building or
                    // sending the broadcast message does not affect the reply.
                    ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                    try
                    {
                        // The broadcast carries the on/off this service requested, not a value
                        // read from the reply, plus the type as updated above.
                        var json = new
                        {
                            code = 0,
                            data = new
                            {
                                onOff = setOnOff,
                                type = _eyeProtectionType
                            },
                            msg = ""
                        };
                        var message = new PcManagerSharedLib.JsPcControlMessage
                        {
                            Id = -1,
                            Method = "register_eye_protection_change",
                            Params = System.Text.Json.JsonSerializer.Serialize(json)
                        };
                        var commonMessage = new global::PcControlCenter.EventMessage.CommonBusinessMessage
                        {
                            CurBusinessType = global::PcControlCenter.EventMessage.CommonBusinessMessage.BusinessType.EyeProtectionSwith,
                            Param = System.Text.Json.JsonSerializer.Serialize(message)
                        };
                        // The message is wrapped as a register_eye_protection_change payload with
                        // Id -1 and sent to EyeProtectionSwith recipients through the messenger.
                        WeakReferenceMessenger.Default.Send(commonMessage, EventMessage.CommonBusinessMessage.MessageToke);
                    }
                    catch (Exception sendEx)
                    {
                        LogHelper.Error("ApplicationSideActionService", "HandleSetEyeProtectionTypeSuccess send message Exception: " + sendEx.Message);
                    }
                    LogDebug("HandleSetEyeProtectionTypeSuccess success (local request)");
                    _pendingRequests.Remove(method);
                }
                else
                {
                    LogDebug($"HandleSetEyeProtectionTypeSuccess updated _eyeProtectionType from external source: {type}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("ApplicationSideActionService", "HandleSetEyeProtectionTypeSuccess Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Answers the pending switch caller with code and status -1; _eyeProtectionType is left
        /// unchanged.
        /// </summary>
        private void HandleSetEyeProtectionFailure(string method, int error_code, string error_msg)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, _) = pending;
                LogDebug($"HandleSetEyeProtectionFailure: method={method}, error_code={error_code}, error_msg={error_msg}");
                var output = new TargetOutputWrapper
                {
                    target_code = (TargetCodeWrapper)(-1),
                    client_request_id = clientRequestId,
                    target_response_id = actionRequestId,
                    target_out = JsonSerializer.Serialize(new { status = -1 })
                };
                var outputs = new List<TargetOutputWrapper> { output };
                ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleSetEyeProtectionFailure: method '" + method + "' not found in pending requests");
            }
        }

        /// <summary>
        /// Reads an integer root-level "on_off" property, defaulting to 0 when it is absent, and
        /// returns it as data. If parsing throws, no reply is sent, but the pending entry is still
        /// removed.
        /// </summary>
        private void HandleGetEyeProtectionSuccess(string method, string response)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, _) = pending;
                try
                {
                    var jsonDoc = System.Text.Json.JsonDocument.Parse(response);
                    int onOff = 0;
                    if (jsonDoc.RootElement.TryGetProperty("on_off", out var onOffProp))
                    {
                        onOff = onOffProp.GetInt32();
                    }
                    var resultData = new { status = 0, data = onOff };
                    var output = new TargetOutputWrapper
                    {
                        target_code = (TargetCodeWrapper)0,
                        client_request_id = clientRequestId,
                        target_response_id = actionRequestId,
                        target_out = JsonSerializer.Serialize(resultData)
                    };
                    var outputs = new List<TargetOutputWrapper> { output };
                    ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                    LogDebug($"HandleGetEyeProtectionSuccess success, switch status: {onOff}");
                }
                catch (Exception ex)
                {
                    LogHelper.Error("ApplicationSideActionService", "HandleGetEyeProtectionSuccess Exception: " + ex.Message);
                }
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleGetEyeProtectionSuccess: method '" + method + "' not found in pending requests");
            }
        }

        /// <summary>
        /// Answers the pending query caller with code and status -1 and removes the entry, so a
        /// later get request can register again.
        /// </summary>
        private void HandleGetEyeProtectionFailure(string method, int error_code, string error_msg)
        {
            if (_pendingRequests.TryGetValue(method, out var pending))
            {
                var (clientRequestId, actionRequestId, _) = pending;
                LogDebug($"HandleGetEyeProtectionFailure: method={method}, error_code={error_code}, error_msg={error_msg}");
                var output = new TargetOutputWrapper
                {
                    target_code = (TargetCodeWrapper)(-1),
                    client_request_id = clientRequestId,
                    target_response_id = actionRequestId,
                    target_out = JsonSerializer.Serialize(new { status = -1 })
                };
                var outputs = new List<TargetOutputWrapper> { output };
                ApplicationSideActionBusinessCLRWrapper.GetInstance().OnExecuteActionStatus(outputs);
                _pendingRequests.Remove(method);
            }
            else
            {
                LogHelper.Error("ApplicationSideActionService", "HandleGetEyeProtectionFailure: method '" + method + "' not found in pending requests");
            }
        }
    }
}
