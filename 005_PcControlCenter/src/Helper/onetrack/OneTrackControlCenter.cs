/*
 * Singleton that reports control-center analytics events through OneTrackWrapper: function-button
 * clicks, device-list exposure, clicks and leave, login exposure and login, and device-search and
 * help events. Each method fills a TrackEventPropertiesWrapper with a fixed "tip" id plus context
 * values, then calls TrackEvent with an event name. Several methods run on Task.Run so the caller
 * is not blocked, while the cluster-type methods run on the caller's thread. Shared flags link
 * calls: ClickedTypes must be set to true before OnButtonClick reports anything, and LoginClicked,
 * LoginExposed and LoginSource tie OnLoginExpose and outside code to OnLogin.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Model.FunctionModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System.Collections.Concurrent;
using System.Text.Json;

namespace PcControlCenter.Helper.onetrack {
      public class OneTrackControlCenter : Singleton<OneTrackControlCenter> {
         /// <summary>
         /// Instances come only through Singleton&lt;T&gt;. The functionTypes set chosen here
         /// decides which tip id a button click is reported with.
         /// </summary>
         private OneTrackControlCenter() {
            //函数及应用
            functionTypes = new[]
            {
                EnumDefinition.FunctionType.HotSpotShare,
                EnumDefinition.FunctionType.KeyboardMouseShare,
                EnumDefinition.FunctionType.SmartShareDesktop,
                EnumDefinition.FunctionType.Miracast,
                EnumDefinition.FunctionType.LanviRa,
            };
        }
        
        /// <summary>
        /// Sent with every button click through CreateEventProperty. Only this class can set it,
        /// and it starts as an empty string.
        /// </summary>
        public string PeerDeviceModel { get; private set; } = string.Empty;

        private ConcurrentDictionary<EnumDefinition.FunctionType, bool> _clickedTypes = null;
        public bool IsRightButton {
            get;
            set;
        }

        /// <summary>
        /// Created on first access. Callers mark a function type true to arm one click report, and
        /// OnButtonClick resets it to false.
        /// </summary>
        public ConcurrentDictionary<EnumDefinition.FunctionType, bool> ClickedTypes {
            get {
                if (_clickedTypes == null) {
                    _clickedTypes = new ConcurrentDictionary<EnumDefinition.FunctionType, bool>();
                }
                return _clickedTypes;
            }
        }
        /// <summary>
        /// Reports only when ClickedTypes holds true for the type. The flag is cleared first, so a
        /// second call without re-arming sends nothing. Types in functionTypes get the second tip
        /// id and all others the first. after_click_status reads model.Opened as it is at the time
        /// of the call.
        /// </summary>
        public void OnButtonClick( FunctionModel model) {
            if (ClickedTypes.TryGetValue(model.FuncType,out var wasClicked) && wasClicked == true) {
                ClickedTypes[model.FuncType] = false;
                string tipValue = "1262.20.2.1.29797";
                if (functionTypes.Contains(model.FuncType)) {
                    tipValue = "1262.20.3.1.29798";
                }          
                var eventProperty = CreateEventProperty(tipValue);
                // A right-button LanviRa click gets an arrow suffix in its content and clears
                // IsRightButton so it applies to one click only.
                if (model.FuncType == EnumDefinition.FunctionType.LanviRa && IsRightButton) {
                    IsRightButton = false;
                    eventProperty.AddProperty("click_content", model.Description + "箭头");
                } else {
                    eventProperty.AddProperty("click_content", model.Description);
                }
                eventProperty.AddProperty("after_click_status", model.Opened);    
                OneTrackWrapper.GetInstance().TrackEvent("click", eventProperty);
            }
        }

        /// <summary>
        /// Position is the index in the full list, including entries of type More, which are
        /// skipped. So [PC, More, Phone] reports positions 0 and 2. Each device gets a fresh
        /// property set and its own expose event.
        /// </summary>
        public void OnDeviceCenterExpose( List<DeviceModel> devices) {
            Task.Run(() => {
                for (int i = 0; i < devices.Count; i++) {
                    TrackEventPropertiesWrapper _eventProperty = new();
                    _eventProperty.AddProperty("tip", "1262.20.4.1.29799");
                    _eventProperty.AddProperty("model_type", "电脑");
                    var device = devices[i];
                    if (device.CurDeviceType != DeviceType.More) {
                        Singleton<OneTrackConvertHelper>.Instance.SetDeviceProperties(_eventProperty, device);
                        _eventProperty.AddProperty("position", i);
                        OneTrackWrapper.GetInstance().TrackEvent("expose", _eventProperty);
                    }
                }
            });
        }

        /// <summary>
        /// device_number_status is a JSON array of {key,value} counts per CurDeviceType, e.g. two
        /// of one type and one of another gives two objects with values 2 and 1. It is an empty
        /// string when the list is empty. Login status is read from IMiAccountService when the task
        /// runs.
        /// </summary>
        public void OnDeviceCenterLeave(List<DeviceModel> devices) {
            Task.Run(() => {
                TrackEventPropertiesWrapper _eventProperty = new();
                _eventProperty.AddProperty("tip", "1262.20.1.1.29801");
                string json = string.Empty;
                _eventProperty.AddProperty("total_device_number", devices.Count);
                if (devices.Count > 0) {
                    var deviceTypeToNumDic = devices.GroupBy(d => d.CurDeviceType).Select(g => new { key = g.Key.ToString(), value = g.Count() });
                    json = JsonSerializer.Serialize(deviceTypeToNumDic);
                }
                _eventProperty.AddProperty("device_number_status", json);
                //登录状态，已登录/未登录
                _eventProperty.AddProperty("login_status", IocHelper.Services.GetService<IMiAccountService>().IsLogin ? "已登录" : "未登录");       
                OneTrackWrapper.GetInstance().TrackEvent("leave", _eventProperty);
            });
        }

        /// <summary>
        /// Public state shared with outside callers. LoginClicked is expected to be set elsewhere
        /// before OnLogin; LoginExposed is set by OnLoginExpose.
        /// </summary>
        public bool LoginClicked = false;
        public bool LoginExposed = false;
        public string LoginSource = "";
        /// <summary>
        /// A pending click takes precedence over a pending exposure. Each flag is consumed once, so
        /// one OnLogin call sends at most one event, and with neither flag set it sends none. Only
        /// the exposure path includes LoginSource.
        /// </summary>
        public void OnLogin() {
            if (LoginClicked) {
                LoginClicked = false;
                var _eventProperty = new TrackEventPropertiesWrapper();
                _eventProperty.AddProperty("tip", "1262.20.0.1.29802");    
                OneTrackWrapper.GetInstance().TrackEvent("login", _eventProperty);
            } else if (LoginExposed) {
                LoginExposed = false;
                var _eventProperty = new TrackEventPropertiesWrapper();
                _eventProperty.AddProperty("tip", "1262.13.0.1.29767");
                _eventProperty.AddProperty("source", LoginSource);
                OneTrackWrapper.GetInstance().TrackEvent("login", _eventProperty);
            }
        }
        /// <summary>
        /// Sends nothing while a click is pending or LoginSource is empty. Otherwise it arms
        /// LoginExposed for the next OnLogin. LoginSource is not cleared here, so it stays for
        /// later calls.
        /// </summary>
        public void OnLoginExpose() {
            if (!LoginClicked && !string.IsNullOrEmpty(LoginSource)) {
                LoginExposed = true;
                var _eventProperty = new TrackEventPropertiesWrapper();
                _eventProperty.AddProperty("tip", "1262.13.0.1.29766");
                _eventProperty.AddProperty("source", LoginSource);
                OneTrackWrapper.GetInstance().TrackEvent("expose", _eventProperty);
            }
        }

        /// <summary>
        /// A null device is skipped inside the task, and pos is reported exactly as the caller
        /// passes it.
        /// </summary>
        public void OnDeviceClick(DeviceModel device, int pos) {
            Task.Run(() => {
                if (device != null) {
                    TrackEventPropertiesWrapper _eventProperty = new();
                    // tip:客户端 - 控制中心 - 设备tx - 点击-埋点（新建）
                    _eventProperty.AddProperty("tip", "1262.20.4.1.29800");
                    _eventProperty.AddProperty("model_type", "电脑");
                    Singleton<OneTrackConvertHelper>.Instance.SetDeviceProperties(_eventProperty, device);
                    _eventProperty.AddProperty("position", pos);
                    OneTrackWrapper.GetInstance().TrackEvent("click", _eventProperty);
                }
            });
        }

        /// <summary>
        /// The empty-source check runs inside the task, so a null or empty source sends no event.
        /// </summary>
        public void OnAISearchExpose(string strSource) {
            Task.Run(() => {
                if (string.IsNullOrEmpty(strSource)) {
                    return;
                }
                TrackEventPropertiesWrapper _eventProperty = new();
                _eventProperty.AddProperty("tip", "1262.1.0.1.40581");
                _eventProperty.AddProperty("source", strSource);
                OneTrackWrapper.GetInstance().TrackEvent("expose", _eventProperty);
            });
        }

        /// <summary>
        /// ConvertClusterType returning null or empty means the cluster type has no label, and no
        /// event is sent. The same guard is used by the three methods below.
        /// </summary>
        internal void DeviceSearchingExpose(EnumDefinition.DeviceListClusterType deviceListClusterType) {
            string clusterTypeStr = Singleton<OneTrackConvertHelper>.Instance.ConvertClusterType(deviceListClusterType);
            if (string.IsNullOrEmpty(clusterTypeStr)) {
                return;
            }

            TrackEventPropertiesWrapper _eventProperty = new();
            _eventProperty.AddProperty("tip", "1262.20.5.1.29803");
            _eventProperty.AddProperty("source", clusterTypeStr);
            OneTrackWrapper.GetInstance().TrackEvent("expose", _eventProperty);
        }

        /// <summary>
        /// Same cluster guard as DeviceSearchingExpose, reported as a click event under its own tip
        /// id.
        /// </summary>
        internal void OnCannotFindDeviceClick(EnumDefinition.DeviceListClusterType deviceListClusterType) {
            string clusterTypeStr = Singleton<OneTrackConvertHelper>.Instance.ConvertClusterType(deviceListClusterType);
            if (string.IsNullOrEmpty(clusterTypeStr)) {
                return;
            }

            TrackEventPropertiesWrapper _eventProperty = new();
            _eventProperty.AddProperty("tip", "1262.20.5.1.29804");
            _eventProperty.AddProperty("source", clusterTypeStr);
            OneTrackWrapper.GetInstance().TrackEvent("click", _eventProperty);
        }

        /// <summary>
        /// Same guard; this one reports that the device list is empty for the given cluster.
        /// </summary>
        internal void OnDeviceListNoDataExpose(EnumDefinition.DeviceListClusterType deviceListClusterType) {
            string clusterTypeStr = Singleton<OneTrackConvertHelper>.Instance.ConvertClusterType(deviceListClusterType);
            if (string.IsNullOrEmpty(clusterTypeStr)) {
                return;
            }

            TrackEventPropertiesWrapper _eventProperty = new();
            _eventProperty.AddProperty("tip", "1262.20.6.1.29805");
            _eventProperty.AddProperty("source", clusterTypeStr);
            OneTrackWrapper.GetInstance().TrackEvent("expose", _eventProperty);
        }

        /// <summary>
        /// Same guard as the other cluster methods, reported as a click event.
        /// </summary>
        internal void OnDeviceListHelpClick(EnumDefinition.DeviceListClusterType deviceListClusterType) {
            string clusterTypeStr = Singleton<OneTrackConvertHelper>.Instance.ConvertClusterType(deviceListClusterType);
            if (string.IsNullOrEmpty(clusterTypeStr)) {
                return;
            }

            TrackEventPropertiesWrapper _eventProperty = new();
            _eventProperty.AddProperty("tip", "1262.20.6.1.29806");
            _eventProperty.AddProperty("source", clusterTypeStr);
            OneTrackWrapper.GetInstance().TrackEvent("click", _eventProperty);
        }

        /// <summary>
        /// Common properties for button clicks. peer_device_type is always an empty string here,
        /// and peer_device_model takes PeerDeviceModel's value at the time of the call.
        /// </summary>
        private TrackEventPropertiesWrapper CreateEventProperty(string tip) {
            var eventProperty = new TrackEventPropertiesWrapper();
            eventProperty.AddProperty("tip", tip);
            eventProperty.AddProperty("model_type", "电脑");
            eventProperty.AddProperty("peer_device_type", "");
            eventProperty.AddProperty("peer_device_model", PeerDeviceModel);

            return eventProperty;
        }

        // 函数及应用
        EnumDefinition.FunctionType[] functionTypes;
    }
}
