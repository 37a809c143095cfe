/*
 * Relays device-list, search-status and connect-status callbacks from the native
 * distributed-search wrapper to the web page as JSON responses. Init registers this object as a UI
 * sink on DistSearchCLrWrapper. The page supplies response ids through the SetRegister methods.
 * Each callback builds a JsonObject, wraps it with JsonHelper under the matching id and posts it
 * through the IWebViewService resolved from IocHelper. The latest device list is cached, so a page
 * that registers after the list arrived still receives it.
 */
using Microsoft.Extensions.DependencyInjection;
using SolleRa.CommonSpace;
using System.Text.Json.Nodes;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;

namespace ZalteVel.Services.UI.Instance
{
    internal class DistSearchService : IDistSearchService, IDistSearchWrapperUI
    {
        /// <summary>
        /// Response id for device-list messages; it stays 0 until the page registers, and lists
        /// that arrive before then are still posted under id 0.
        /// </summary>
        private long register_devices_list_id_ = 0;
        private long register_search_status_id_ = 0;
        /// <summary>
        /// Most recent list from OnDevicesList, kept by reference; it is null until the first
        /// callback and is replayed by SetRegisterDevicesList.
        /// </summary>
        private List<DeviceInfo> stored_devices_list_ = null;

        /// <summary>
        /// Builds one JSDeviceInfo per device in list order, casting device_type and state to int;
        /// an empty list gives an empty array.
        /// </summary>
        private JsonArray CreateJsonArrayFromDeviceList(List<DeviceInfo> devices_list)
        {
            var dataResult = new JsonArray();
            foreach (DeviceInfo deviceInfo in devices_list)
            {
                var saveDevice = new JSDeviceInfo
                {
                    DeviceId = deviceInfo.device_id,
                    DeviceName = deviceInfo.device_name,
                    DeviceLetter = deviceInfo.drive_letter,
                    DeviceType = (int) deviceInfo.device_type,
                    ConnectStatus = (int) deviceInfo.state,
                };
                dataResult.Add(saveDevice);
            }
            return dataResult;
        }

        public void SetRegisterDevicesList(long id)
        {
            // The id is stored before the replay, so the cached list goes out under the new id.
            register_devices_list_id_ = id;
            LogHelper.Info(this.GetType().Name, "-->" + System.Reflection.MethodBase.GetCurrentMethod().Name, "SetRegisterDevicesList");

            // With no cached list, or an empty one, nothing is sent and the page waits for the
            // next OnDevicesList.
            if (stored_devices_list_ != null && stored_devices_list_.Count > 0)
            {
                var dataContent = CreateJsonArrayFromDeviceList(stored_devices_list_);
                var content = new JsonObject();
                content.Add("devices", dataContent);
                var jsonMsg = JsonHelper.GenerateJsResponseJsonText(register_devices_list_id_, content);
                // If the container or the web view service is not resolved, the message is dropped
                // without an error.
                IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
                LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},stored_devices_list count:{stored_devices_list_.Count},msg.id:{register_devices_list_id_}",
                    "SetRegisterDevicesList");
            }
        }

        public void SetRegisterSearchStatus(long id)
        {
            // Only stores the id; unlike the device list, no earlier search status is replayed.
            register_search_status_id_ = id;
            return;
        }

        public void Init()
        {
            // Must run before the wrapper starts calling back, or those callbacks are not routed
            // here.
            DistSearchCLrWrapper.GetInstance().AddUI(this);
        }

        /// <summary>
        /// Expects a non-null list, since its Count is read for logging first; the list is cached
        /// and then posted even when it is empty.
        /// </summary>
        public void OnDevicesList(List<DeviceInfo> devices_list)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},devices_list count:{devices_list.Count},msd.id:{register_devices_list_id_}",
                    "OnDevicesList");
            stored_devices_list_ = devices_list;

            var dataContent = CreateJsonArrayFromDeviceList(devices_list);
            var content = new JsonObject();
            content.Add("devices", dataContent);
            var jsonMsg = JsonHelper.GenerateJsResponseJsonText(register_devices_list_id_, content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);

            return;
        }

        public void OnSearchStatus(string device_id, long err_code, long client_search_id)
        {
            LogHelper.Info(this.GetType().Name, "-->" + System.Reflection.MethodBase.GetCurrentMethod().Name, "OnSearchStatus");

            var content = new JsonObject();

            content.Add("device_id", device_id);
            content.Add("err_code", err_code);
            content.Add("client_search_id", client_search_id);
            // client_search_id travels in the payload, so the page can tell which search the
            // status belongs to, even though all statuses share one registered id.
            var jsonMsg = JsonHelper.GenerateJsResponseJsonText(register_search_status_id_, content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            return;
        }

        /// <summary>
        /// Answers under the caller-supplied id, not a registered one; device_id is not put in the
        /// payload, only the state.
        /// </summary>
        public void OnDeviceConnectStatus(string device_id, uint state, long id)
        {
            LogHelper.Info(this.GetType().Name, "-->" + System.Reflection.MethodBase.GetCurrentMethod().Name, "OnDeviceConnectStatus");

            var content = new JsonObject();

            content.Add("connect_status", state);
            var jsonMsg = JsonHelper.GenerateJsResponseJsonText(id, content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            return;
        }
    }
}
