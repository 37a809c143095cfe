/*
 * Acts as a UI callback registered with CommonWrapper: it turns incoming command intents into a
 * deferred feedback-page request and, on power resume, sends two requests to the web view.
 * HandleCMD must run before HandleFeedback, because it sets the
 * NeedRequestFeedbackPageAfterWebRegister flag and pageIntent_, which HandleFeedback reads.
 * HandleFeedback then posts a register_intent response carrying that intent and clears the flag,
 * so each arming leads to at most one post. UpdateWorkLoad and ResumeChargingProtect build the
 * same message shape.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using MivoLia.Helper;
using MivoLia.Services.Interfaces;
using MivoLia.WebView;
using SolleRa.CommonSpace;

namespace MivoLia.Services;

internal class CmmWrapperUIService : ICmmWrapperUIService, ICommonWrapperUI
{
    /// <summary>
    /// HandleCMD compares its int argument against these five values only; any other value disarms
    /// the feedback request.
    /// </summary>
    private enum WebPageIntent
    {
        kSearchFeedback = 13,
        kAIGCFeedback = 14,
        kSearchPathSetting = 15,
        kXiaoaiFeedback = 17,
        KSuperXiaoaiFeedback = 38,
    }

    public bool NeedRequestFeedbackPageAfterWebRegister { get; set; }
    /// <summary>
    /// Starts at -1 and is only ever set to one of the five intents. An unmatched intent leaves the
    /// old value in place, which goes unused because the flag is then false.
    /// </summary>
    private int pageIntent_ = -1;

    public void Init()
    {
        CommonWrapper.GetInstance().AddUI(this);
    }

    public void OnPowerResume()
    {
        UpdateWorkLoad();
        ResumeChargingProtect();
    }

    public void OnPowerSuspend()
    {
        LogHelper.Info(LogConsts.AppTag, "OnPowerSuspend called");
    }

    public void HandleCMD(int intent)
    {
        // For example, intent 14 arms the request with pageIntent_ set to 14, while intent 16
        // clears the flag.
        if (intent == (int)WebPageIntent.kSearchFeedback ||
            intent == (int)WebPageIntent.kAIGCFeedback ||
            intent == (int)WebPageIntent.kSearchPathSetting ||
            intent == (int)WebPageIntent.kXiaoaiFeedback ||
            intent == (int)WebPageIntent.KSuperXiaoaiFeedback)// 建议与反馈
        {
            NeedRequestFeedbackPageAfterWebRegister = true;
            pageIntent_ = intent;
        }
        else
        {
            NeedRequestFeedbackPageAfterWebRegister = false;
        }

    }
    public void HandleFeedback()
    {
        LogHelper.Info(LogConsts.AppTag, "[openfeedback] OnShowFeedback called,PostResponse," +
            $"NeedRequestFeedbackPageAfterWebRegister:{NeedRequestFeedbackPageAfterWebRegister}");
        if (!NeedRequestFeedbackPageAfterWebRegister)
        {
            return;
        }


        LogHelper.Info(LogConsts.AppTag, "[openfeedback] OnShowFeedback called,PostResponse," +
            $"pageIntent_:{pageIntent_}");
        JsonObject data = new();
        data["intent"] = pageIntent_;
        data["msg"] = "";

        JsResponseContext jsResponseContext = new JsResponseContext
        {
            Code = 0,
            Data = data,
            Message = ""
        };
        string response = JsonSerializer.Serialize(jsResponseContext, (JsonSerializerOptions?)null);
        // The post runs in the lambda passed to UIDispathHelper.TryEnqueue, but the flag is
        // cleared right after on this thread. A second call made before the lambda runs therefore
        // returns early.
        UIDispathHelper.TryEnqueue(() =>
        {
            WebViewService.PostResponse("register_intent", response, -1);
        });

        NeedRequestFeedbackPageAfterWebRegister = false;
    }

    private void UpdateWorkLoad()
    {
        LogHelper.Info(LogConsts.AppTag, "OnPowerResume called resume_workLoad_mode");
        // An empty dictionary serializes to "{}", which the deserialize step below turns back into
        // an empty Params dictionary. paramstr is never null here, so that branch always runs.
        string paramstr = JsonSerializer.Serialize(new Dictionary<string, object>());
        JsPcControlMessage msg = new()
        {
            Id = -1,
            Method = "get_workLoad_mode",
            Params = paramstr
        };

        JsRequest request = new();
        if (msg.Params != null)
        {
            request.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(msg.Params.ToString()!);
        }
        request.Method = msg.Method;
        JsMessage jsMessage = new()
        {
            Id = msg.Id,
            Request = request,
            Persistent = true
        };

        App.Current.Services.GetService<IWebViewService>().SendRequest(jsMessage);
    }

    private void ResumeChargingProtect()
    {
        LogHelper.Info(LogConsts.AppTag, "OnPowerResume called resume_charging_protect");
        // Built the same way as UpdateWorkLoad and differs only in the method name, so a change to
        // the message shape must be made in both.
        string paramstr = JsonSerializer.Serialize(new Dictionary<string, object>());
        JsPcControlMessage msg = new()
        {
            Id = -1,
            Method = "resume_charging_protect",
            Params = paramstr
        };

        JsRequest request = new();
        if (msg.Params != null)
        {
            request.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(msg.Params.ToString()!);
        }
        request.Method = msg.Method;
        JsMessage jsMessage = new()
        {
            Id = msg.Id,
            Request = request,
            Persistent = true
        };

        App.Current.Services.GetService<IWebViewService>().SendRequest(jsMessage);
    }
}
