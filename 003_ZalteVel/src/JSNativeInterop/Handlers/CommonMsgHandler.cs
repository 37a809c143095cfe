/*
 * Handles four miscellaneous requests from the web page. Two of them start a companion executable
 * with an `--intent` argument. One turns a JSON property bag into typed tracker properties and
 * records an event. One replies to the page with a JSON device flag. Each request is picked by its
 * method name, and the router sends this handler the same four names.
 */
using System.IO;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using ZalteVelSharedLib;
using LogHelper = ZalteVelSharedLib.LogHelper;
using BusinessHelper = MidaNor.BusinessHelper;

namespace ZalteVel.JSNativeInterop.Handlers;

/// <summary>
/// 通用 Handler
/// </summary>
internal class CommonMsgHandler : WebMsgHandler
{
    /// <summary>
    /// The integer value of each member is written into the launch argument, so kFeedback becomes
    /// "--intent=13" and kPathSetting becomes "--intent=15".
    /// </summary>
    enum PCMgrIntent
    {
        kFeedback = 13,//打开 PCMgr 反馈页
        kPathSetting = 15,//打开 PCMgr 系统设置-AI搜索设置
    }

    /// <summary>
    /// Methods are compared one after another. A null Request, or a method not listed here, falls
    /// through every branch and does nothing.
    /// </summary>
    public void OnMessageReceived(JsMessage msg)
    {
        if (msg.Request?.Method == JsMethod.kFeedback)
        {
            OnFeedback();
        }
        else if (msg.Request?.Method == "open_pcmanager_setting")
        {
            OnOpenPcmanagerSetting();
        }
        else if (msg.Request?.Method == JsMethod.kTrackEvent)
        {
            OnRequestTrackEvent(msg);
        }
        else if (msg.Request?.Method == "request_get_device_info")
        {
            OnGetDeviceInfo(msg);
        }
    }

    private void OnGetDeviceInfo(JsMessage msg)
    {
        // The flag is read fresh on every request, so the reply reflects the current answer rather
        // than a cached one.
        bool bIsAiPcFlag = BusinessHelper.GetInstance().JudgeIsAiPcModel();
        LogHelper.Debug(LogConsts.AppTag, $"OnGetDeviceInfo(),bIsAiPcFlag:{bIsAiPcFlag}");
        JsonObject nodeContent = new()
        {
            ["ai_pc_flag"] = bIsAiPcFlag
        };
        // The response text is built around msg.Id, so it stays linked to the request that asked
        // for it.
        string strContent = JsonHelper.GenerateJsResponseJsonText(msg.Id, nodeContent, 0);
        // If no service provider or IWebViewService is registered, the null-conditional calls skip
        // posting and the page gets no reply.
        IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(strContent);
    }

    /// <summary>
    /// 启动 PCManager
    /// </summary>
    /// <param name="intent"></param>
    private void TriggerPcManagerRun(int intent)
    {
        // For example, intent 13 produces the argument string "--intent=13".
        string strArguments = "--intent=" + intent;
        string? strExePath = Process.GetCurrentProcess().MainModule?.FileName;
        // The target sits one folder above the running process's own folder. For example, a
        // process at C:\A\B\app.exe yields C:\A\B\..\ plus the file name, which resolves into
        // C:\A.
        strExePath = Directory.GetParent(strExePath).FullName + "\\" + "..\\MivoLia.exe";
        LogHelper.Debug(LogConsts.AppTag, $"TriggerPcManagerRun(),path:{strExePath},strArguments:{strArguments}");
        // Because UseShellExecute is true, the shell starts the target. The call returns without
        // waiting for it to exit.
        Process.Start(new ProcessStartInfo
        {
            FileName = strExePath,
            UseShellExecute = true,
            Arguments = strArguments
        });
    }

    /// <summary>
    /// 处理反馈
    /// </summary>
    private void OnFeedback()
    {
        //启动 PCMgr 反馈
        TriggerPcManagerRun((int)PCMgrIntent.kFeedback);
    }

    /// <summary>
    /// 打开 PCManager 的 AI搜索设置 界面
    /// </summary>
    private void OnOpenPcmanagerSetting()
    {
        //启动 PCMgr AI搜索设置
        TriggerPcManagerRun((int)PCMgrIntent.kPathSetting);
    }

    /// <summary>
    /// Converts the request's "props" object into tracker properties, keeping only string, number
    /// and boolean values, then sends them under the "name" value.
    /// </summary>
    private void OnRequestTrackEvent(JsMessage msg)
    {
        JsonObject? nodeParam = msg.Request?.Params;
        // With no params at all, nothing is tracked.
        if (nodeParam == null) return;
        string strEventName = JsonHelper.GetStringByKey(nodeParam, "name");
        nodeParam.TryGetPropertyValue("props", out JsonNode? nodeProperties);
        // A missing "props", or one that is an array or a primitive, drops the whole event,
        // including its name.
        if (nodeProperties == null || (nodeProperties is not JsonObject)) return;
        JsonObject jsonObject = (JsonObject)nodeProperties;
        var trackEventProperties = new TrackEventPropertiesCLRWrapper();
        foreach (var item in jsonObject)
        {
            string name = item.Key;
            JsonNode? value = item.Value;
            // Properties whose value is JSON null are skipped.
            if (value == null)
                continue;
            // Numbers always become double, so 3 is sent as 3.0. Nested objects, arrays and other
            // kinds match no case and are silently left out.
            switch (value.GetValueKind())
            {
                case JsonValueKind.String:
                    trackEventProperties.AddProperty(name, value.GetValue<string>());
                    break;
                case JsonValueKind.Number:
                    trackEventProperties.AddProperty(name, value.GetValue<double>());
                    break;
                case JsonValueKind.True:
                    trackEventProperties.AddProperty(name, true);
                    break;
                case JsonValueKind.False:
                    trackEventProperties.AddProperty(name, false);
                    break;
            }
        }
        // Runs only after every property has been converted, so the event is sent once with the
        // full set.
        TrackerCLRWrapper.TrackEvent(strEventName, trackEventProperties);
    }
}
