/*
 * Serves the page's device-list and search-status requests. Both register methods give only the
 * request Id to IDistSearchService. Connect and disconnect are queued onto the application's UI
 * dispatcher. There they read "device_id" from the request params and pass it, together with the
 * request Id, to the DistSearchCLrWrapper singleton. Missing requests or empty device ids are
 * logged and go no further.
 */
using ZalteVel.Services.UI.Interface;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVelSharedLib;
using LogHelper = ZalteVelSharedLib.LogHelper;
using SolleRa.CommonSpace;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;

namespace ZalteVel.JSNativeInterop.Handlers;

/// <summary>
/// 协同搜索设备列表 Handler
/// </summary>
internal class DistSearchMsgHandler : WebMsgHandler
{

    /// <summary>
    /// Dispatches on the method name. Unknown names and a null Request are ignored.
    /// </summary>
    public void OnMessageReceived(JsMessage msg)
    {
        if (msg.Request?.Method == JsMethod.kRegisterDevicesList)
        {
            OnRegisterDevicesList(msg);
        }
        else if (msg.Request?.Method == JsMethod.kConnectDevice)
        {
            OnConnectDevice(msg);
        }
        else if (msg.Request?.Method == JsMethod.kDisconnectDevice)
        {
            OnDisconnectDevice(msg);
        }
        else if (msg.Request?.Method == JsMethod.kRegisterSearchStatus)
        {
            OnRegisterSearchStatus(msg);
        }
    }

    /// <summary>
    /// 注册设备列表
    /// </summary>
    private void OnRegisterDevicesList(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name},msg.Id:{msg.Id}");
        // Only msg.Id is handed over and params are not read. If no provider or service is
        // registered, nothing happens.
        IocHelper.Services?.GetService<IDistSearchService>()?.SetRegisterDevicesList(msg.Id);
    }

    /// <summary>
    /// 连接设备
    /// </summary>
    private void OnConnectDevice(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}");
        // BeginInvoke queues the work on the UI thread and returns at once. Validation and the
        // wrapper call therefore run later, and a failure is only logged, never reported back
        // here.
        App.Current.Dispatcher.BeginInvoke(() =>
        {
            if (msg.Request == null)
            {
                LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}, msg.Request is null");
                return;
            }

            // GetDeviceId returns null when params or the key are missing, and the empty check
            // below stops both cases.
            string deviceId = GetDeviceId(msg.Request);
            if (string.IsNullOrEmpty(deviceId))
            {
                LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}, device_id is null");
                return;
            }
            
            // Both the device id and msg.Id are passed to the wrapper.
            DistSearchCLrWrapper.GetInstance().HandleConnectDevice(deviceId, msg.Id);
        });
    }

    /// <summary>
    /// 解绑设备
    /// </summary>
    private void OnDisconnectDevice(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}");
        App.Current.Dispatcher.BeginInvoke(() =>
        {
            if (msg.Request == null)
            {
                LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}, msg.Request is null");
                return;
            }

            // Validation works the same way as for connect: a null request or an empty device id
            // stops before the wrapper call.
            string deviceId = GetDeviceId(msg.Request);
            if (string.IsNullOrEmpty(deviceId))
            {
                LogHelper.Error(GetType().Name, $"-->{MethodBase.GetCurrentMethod()?.Name}, device_id is null");
                return;
            }

            // Like connect, the disconnect call receives the request Id along with the device id.
            DistSearchCLrWrapper.GetInstance().HandleDisconnectDevice(deviceId, msg.Id);
        });
    }

    /// <summary>
    /// 注册搜索状态Web调用，当搜索状态回拨，会有Web主动调用
    /// </summary>
    private void OnRegisterSearchStatus(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name},msg.Id:{msg.Id}");
        IocHelper.Services?.GetService<IDistSearchService>()?.SetRegisterSearchStatus(msg.Id);
    }

    //解析设备id
    private static string GetDeviceId(JsRequest request)
    {
        // ToString on a JSON string value gives its text without quotes. A number such as 42 gives
        // "42", and an object gives its JSON text.
        if (request?.Params != null && request.Params.TryGetPropertyValue("device_id", out JsonNode strValue))
        {
            return strValue?.ToString();
        }

        // Null here means the params were absent or had no "device_id".
        return null;
    }
}
