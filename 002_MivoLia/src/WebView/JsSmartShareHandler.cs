/*
 * Routes smart-share requests from the web page to native services by method name, and pushes
 * service-health status back to the page. Init registers the instance with
 * ServiceCheckerCLrWrapper, which can then call OnShowSvrError and OnRepairServiceSuccess; those
 * set and clear one error flag per service type. The page's register_smart_share_service_error
 * request supplies the id that every later status push answers, so a push made before that request
 * goes out with -1. SendStatusToWeb turns a bool into a 0/1 status response and posts it through
 * the UI dispatcher. One shared instance is created lazily and returned by GetInstance.
 */
using System;
using System.Text.Json;
using System.Diagnostics;

using SolleRa.CommonSpace;
using SolleRa;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Services.UI.MainView.Interfaces;
using Microsoft.UI.Xaml.Controls;
using Windows.ApplicationModel.VoiceCommands;
using H.NotifyIcon;
using System.Text.Json.Nodes;
using PcManagerSharedLib;
using PcControlCenter.Helper;
using Microsoft.UI.Dispatching;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;

namespace MivoLia.WebView
{
    public class JsSmartShareHandler :IServiceCheckerWrapperUI
    {
        private long _fixServiceQueryId = -1;
        /// <summary>
        /// Id of the page's register_smart_share_service_error request. It stays -1 until the page
        /// registers and is overwritten each time the page registers again. Both error and repaired
        /// pushes answer this id.
        /// </summary>
        private long _registerSmartShareServiceQueryId = -1;

        /// <summary>
        /// Set only by ignore_smart_share_service, and nothing in this class sets it back to false.
        /// While it is true, OnShowSvrError still records the error but sends nothing to the page.
        /// </summary>
        private bool _isIgnoreServiceAbnormal = false;
        /// <summary>
        /// One flag per service, set by OnShowSvrError and cleared by OnRepairServiceSuccess. The
        /// page hears "normal" only when both flags are false.
        /// </summary>
        private bool _isMicontServiceError = false;
        private bool _isMAFServiceError = false;

        /// <summary>
        /// Resolved once, when the singleton is built. If a service is not registered, GetService
        /// returns null, the matching Execute branch throws, and Execute returns false.
        /// </summary>
        private IMiracastService _miracastService = IocHelper.Services.GetService<IMiracastService>();
        private ILanviRaService _lanviRaService = IocHelper.Services.GetService<ILanviRaService>();
        private IAiotService _aiotService = IocHelper.Services.GetService<IAiotService>();


        enum ServiceType
        {
            kMAFSvr = 0,
            kMiService = 1,
        }
        enum Status
        {
            Error = 0,
            Normal = 1,
        }

        public JsSmartShareHandler()
        {
        }


        public virtual void OnMiServiceStateChange(bool service_status)
        {
        }

        public virtual void OnShowMiServiceError()
        {

        }

        /// <summary>
        /// The flag is set on the calling thread, but the ignore check and the push run later on
        /// the UI dispatcher. The check therefore sees the ignore flag as it stands when the queued
        /// action runs, not when the error was reported.
        /// </summary>
        public virtual void OnShowSvrError(ServiceTypeWrapper service_name)
        {
            if (service_name == ServiceTypeWrapper.kMiService)
                _isMicontServiceError = true;

            if (service_name == ServiceTypeWrapper.kMAFSvr)
                _isMAFServiceError = true;

            UIDispathHelper.TryEnqueue(() =>
            {
                if (_isIgnoreServiceAbnormal == true)
                {
                    return;
                }

                LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] SvrError is Unusuall service_name is {service_name}");
                SendStatusToWeb("register_smart_share_service_error", false, _registerSmartShareServiceQueryId);
            });
        }

        /// <summary>
        /// Clears only the repaired service's flag. For example, if kMAFSvr is repaired while
        /// kMiService is still faulty, nothing is sent; once both are clear, status 1 goes to the
        /// registration id. This path does not consult the ignore flag.
        /// </summary>
        public virtual void OnRepairServiceSuccess(ServiceTypeWrapper service_name)
        {
            LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle]  service_name : {service_name} fix Success ");
            if (service_name == ServiceTypeWrapper.kMiService)
            {
                _isMicontServiceError = false;
            }

            if (service_name == ServiceTypeWrapper.kMAFSvr)
            {
                _isMAFServiceError = false;
            }

            if (!_isMAFServiceError && !_isMicontServiceError)
            {
                LogHelper.Debug(LogConsts.AppTag, "[SmartShareHandle] OnRepairServiceSuccess ServiceNormal ");
                SendStatusToWeb("register_smart_share_service_error", true, _registerSmartShareServiceQueryId);
            }
        }

        public static JsSmartShareHandler GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Compares the method name against each known name in turn. It returns true when a branch
        /// handles the request, and false for an unknown name or for any exception thrown inside a
        /// branch.
        /// </summary>
        public bool Execute(JsMessage msg)
        {
            try
            {
                string method_name = msg.Request.Method;

                if (method_name == "open_device_center")
                {
                    IMainControlService mainControlService = IocHelper.Services.GetService<IMainControlService>();
                    // Opens the device operation sub-panel with an empty model whose IconPath is
                    // null.
                    mainControlService.ShowSubPanel(PcControlCenter.Helper.EnumDefinition.SubViewType.DeviceOperationView, new PcControlCenter.Models.DeviceModels.MoreDeviceModel() { IconPath = null });
                }
                else if (method_name == "open_file_transfer")
                {
                    _lanviRaService.OpenLanviRaWindowCommand.Execute(PcControlCenter.Helper.EnumDefinition.Source.Client);
                }
                else if (method_name == "open_shared_desktop")
                {
                    _aiotService.OpenSmartshareDesktop(PcControlCenter.Helper.EnumDefinition.SynergeyActionMode.Trigger);
                }
                else if (method_name == "open_screen_mirroring")
                {
                    _miracastService.OpenCastScreen(PcControlCenter.Helper.EnumDefinition.SynergeyActionMode.Trigger);
                }
                else if (method_name == "open_network_collaboration")
                {
                    _aiotService.OpenHotSpot(PcControlCenter.Helper.EnumDefinition.SynergeyActionMode.Trigger);
                }
                else if (method_name == "open_keyboard_and_mouse_share")
                {
                    _aiotService.OpenKeyboardMouseShare(PcControlCenter.Helper.EnumDefinition.SynergeyActionMode.Trigger);
                }
                else if (method_name == "get_smart_share_notice_error")
                {
                    // Answers this request's own id with 1 or 0, taken from the current system
                    // notification status.
                    bool notice_status = SysNotificationWrapper.GetInstance().HandleGetNotificationStatus();
                    SendStatusToWeb("get_smart_share_notice_error", notice_status, msg.Id);
                    LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is GetSmartShareNoticeError " +
                        $"status is {notice_status}");
                }
                else if (method_name == "fix_smart_share_notice")
                {
                    SysNotificationWrapper.GetInstance().HandleRepairNotification();
                    LogHelper.Debug(LogConsts.AppTag, "[SmartShareHandle] method is FixSmartShareNotice");
                }
                else if (method_name == "register_smart_share_service_error")
                {
                    // Stores the id for later pushes. If an error was reported before the page
                    // registered, the page gets status 0 at once; otherwise it gets no reply until
                    // a checker callback arrives.
                    _registerSmartShareServiceQueryId = msg.Id;
                    if (_isMicontServiceError || _isMAFServiceError)
                    {
                        LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] SvrError is Unusuall " +
                            $"MicontService is {_isMicontServiceError} , MAFService is{_isMAFServiceError}");
                        SendStatusToWeb("register_smart_share_service_error", false, _registerSmartShareServiceQueryId);
                    }
                    LogHelper.Debug(LogConsts.AppTag, "[SmartShareHandle] method is RegisterSmartShareServiceError");
                }
                else if (method_name == "fix_smart_share_service")
                {
                    // Nothing is sent back here. Status reaches the page only through
                    // OnShowSvrError and OnRepairServiceSuccess, which answer the registration id
                    // rather than this one.
                    _fixServiceQueryId = msg.Id;
                    ServiceCheckerCLrWrapper.GetInstance().HandleRepairService();
                    LogHelper.Debug(LogConsts.AppTag, "[SmartShareHandle] method is FixSmartShareService");
                }
                else if (method_name == "ignore_smart_share_service")
                {
                    _isIgnoreServiceAbnormal = true;
                    LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is IgnoreSmartShareService " +
                        $" _isIgnoreServiceAbnormal status is {_isIgnoreServiceAbnormal}");
                }
                else if (method_name == "check_earphone_connection_button")
                {
                    bool can_use_bth = EarphoneBusinessWrapper.GetInstance().IsShowTip2TWSOn();
                    // The sent status is inverted: the page gets 1 when IsShowTip2TWSOn returns
                    // false. The log line below prints the value before inversion.
                    SendStatusToWeb(method_name, !can_use_bth, msg.Id);
                    LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is CheckEarphoneConnectionButton the status is {can_use_bth}");
                }
                else if (method_name == "register_open_system_optimization")
                {
                    // Only stores the id in JsMethodDefine for a later push, then returns true
                    // early.
                    JsMethodDefine.RegisterOpenSystemOptimizatId = msg.Id;
                    return true;
                }
                else if (method_name == "register_open_set_page")
                {
                    JsMethodDefine.RegisterOpenSetPageId = msg.Id;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(Exception)
            {
                return false;
            }
            // Reached after every handled branch that did not return on its own.
            return true;
        }

        /// <summary>
        /// Wraps the bool as Data {"status":1} or {"status":0}, with Code 0 and an empty Message,
        /// and serializes it with default options. The post itself is queued on the UI dispatcher,
        /// so callers on any thread can use this method.
        /// </summary>
        private void SendStatusToWeb(string method, bool status, Int64 query_id)
        {
            JsonObject result = new()
            {
            };

            if (status) result["status"] = 1;
            else result["status"] = 0;

            JsResponseContext respMsg = new JsResponseContext
            {
                Code = 0,
                Data = result,
                Message = "",
            };

            string response = System.Text.Json.JsonSerializer.Serialize(respMsg, (System.Text.Json.JsonSerializerOptions)null);
            UIDispathHelper.TryEnqueue(() =>
            {
                MivoLia.Services.WebViewService.PostResponse(method, response, query_id);
            });
        }

        /// <summary>
        /// Must run once so the service checker can call back into this instance through
        /// IServiceCheckerWrapperUI.
        /// </summary>
        public void Init()
        {
            ServiceCheckerCLrWrapper.GetInstance().AddUI(this);
        }

        /// <summary>
        /// Lazy's default mode is thread-safe, so concurrent first calls to GetInstance share one
        /// instance.
        /// </summary>
        private static Lazy<JsSmartShareHandler> _instance = new Lazy<JsSmartShareHandler>(() => new JsSmartShareHandler());
    }
}
