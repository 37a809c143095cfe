/*
 * Handles file actions requested by the web page. OnMessageReceived reads file_path from the
 * request params and drops messages that have no request or an empty path. It posts the rest of
 * the work to the current synchronization context. There it checks that the path exists, picks a
 * helper by method name that calls the file operator service, and sends the resulting code back as
 * a status keyed by the message id. Every reply, including errors, goes out through the web view
 * service's PostWebMessageAsJson with that id.
 */
using System.IO;
using System.Threading;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.Business.Interface;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;
using SolleRa.CommonSpace;
using System.Text.Json.Nodes;

namespace ZalteVel.JSNativeInterop.Handlers;

class FileOperationMsgHandler : WebMsgHandler
{
    /// <summary>
    /// The early exits before the Post only log; they send nothing back to the page.
    /// </summary>
    public void OnMessageReceived(JsMessage msg)
    {
        // 1. method 分发
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");

        if (msg.Request == null)
        {
            LogHelper.Warn(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name} request is null");
            return;
        }

        // 2. 获取 path
        var path = GetFilePath(msg.Request);
        if (string.IsNullOrEmpty(path))
        {
            LogHelper.Warn(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name} path is null");
            return;
        }

        // 3. 这里切换线程执行
        SynchronizationContext.Current?.Post(_ =>
        {
            // A path may be either a file or a folder. If neither exists, the page gets kNotExists
            // and no method is run.
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                OnFileNotExists(msg);
                return;
            }

            // Stays 0 for helpers that return no code and for any method name not listed, so an
            // unknown method still gets a status 0 reply.
            int widgetUserData = 0;
            switch (msg.Request.Method)
            {
                case "open_file":
                    widgetUserData = OnOpenFile(path);
                    break;
                case "open_file_with":
                    widgetUserData = OnOpenFileWith(path);
                    break;
                case "run_exe_as_administrator":
                    widgetUserData = OnRunExeAsAdministrator(path);
                    break;
                case "open_file_folder":
                    widgetUserData = OnOpenFileFolder(path);
                    break;
                case "copy_to_clipboard":
                    widgetUserData = OnCopyToClipboard(path);
                    break;
                case "open_file_property":
                    widgetUserData = OnOpenFileProperty(path);
                    break;
                case "save_as":
                    widgetUserData = OnSaveAs(path);
                    break;
                case "copy_file_path_to_clipboard":
                    widgetUserData = OnCopyFilePathToClipboard(path);
                    break;
                case "get_audio_video_duration":
                    // Return instead of break: the helper posts its own reply with the duration,
                    // so the generic status reply below is skipped.
                    widgetUserData = OnGetAudioVideoDuration(msg.Id, path);
                    return;
                case "check_file_exist":
                    widgetUserData = Path.Exists(path) ? 0 : 1;
                    break;
                // A drag request has no result code of its own, so it is answered with status 0
                // once the path has been handed off.
                case "start_local_drag":
                    RequestLocalDrag(path);
                    break;
            }
            SendStatusToWeb(msg.Id, (FileOperationResult)widgetUserData);
        }, null);
    }

    /// <summary>
    /// Returns the text of params.file_path, or null when there are no params, the key is missing,
    /// or its value is JSON null.
    /// </summary>
    static private string GetFilePath(JsRequest request)
    {
        if (request?.Params != null && request.Params.TryGetPropertyValue("file_path", out var path))
        {
            if (path == null) return null;
            return path.ToString();
        }
        return null;
    }

    /// <summary>
    /// Re-reads the path from the request only for logging, then replies kNotExists under the
    /// message id.
    /// </summary>
    private void OnFileNotExists(JsMessage msg)
    {
        var path = GetFilePath(msg.Request);
        var tag = GetType().Name;
        LogHelper.Warn(tag, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name},path:{path} is not exists");

        SendStatusToWeb(msg.Id, FileOperationResult.kNotExists);
    }


    /// <summary>
    /// This helper and the similar open-with, folder, clipboard, property and save-as helpers
    /// resolve the file operator service on each call and return 0 whether or not the service was
    /// found.
    /// </summary>
    private int OnOpenFile(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.Open(filePath);
        return 0;
    }
    private int OnOpenFileWith(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.OpenWith(filePath);
        return 0;
    }
    /// <summary>
    /// The only helper whose code comes from the service: it returns the service's result, or 2
    /// when the service cannot be resolved.
    /// </summary>
    private int OnRunExeAsAdministrator(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        if (fileOprSvr != null)
        {
            return fileOprSvr.RunExeAsAdministrator(filePath);
        }
        return 2;
    }
    private int OnOpenFileFolder(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.OpenFolder(filePath);

        return 0;
    }
    private int OnCopyToClipboard(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.CopyToClipBoard(filePath);

        return 0;
    }
    private int OnCopyFilePathToClipboard(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.CopyFilePathToClipboard(filePath);

        return 0;
    }
    private int OnOpenFileProperty(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.Property(filePath);
        return 0;
    }
    private int OnSaveAs(string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        fileOprSvr?.SaveAs(filePath);
        return 0;
    }
    /// <summary>
    /// Sends its own reply and always returns 0, which the caller discards. A file whose extension
    /// is in neither the audio nor the video suffix list gets kErrorFileType. Any other file gets
    /// status 0 plus the duration the service reports.
    /// </summary>
    private int OnGetAudioVideoDuration(long id, string filePath)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{filePath}");
        // Takes the text after the last dot, lowercased, so "D:/clips/a.MP4" gives "mp4". With no
        // dot, LastIndexOf returns -1 and the whole path is used.
        var suffix = filePath.Substring(filePath.LastIndexOf('.') + 1).ToLowerInvariant();
        var isVideoFile = AudioVideoSuffix.videoSuffix.Contains(suffix);
        var isAudioFile = AudioVideoSuffix.audioSuffix.Contains(suffix);
        if (!(isVideoFile || isAudioFile))
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, not audio file type and not video file type ");
            SendStatusToWeb(id, FileOperationResult.kErrorFileType);
            return 0;
        }

        var fileOprSvr = IocHelper.Services?.GetService(typeof(IFileOperatorService)) as IFileOperatorService;
        // Null when the file operator service cannot be resolved.
        var lDuration = fileOprSvr?.GetAudioVideoDuration(filePath);
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, lDuration:{lDuration}");
        var jsonObj = new JsonObject();
        jsonObj.Add("status", 0);
        jsonObj.Add("duration", lDuration);

        var webViewSvr = IocHelper.Services?.GetService(typeof(IWebViewService)) as IWebViewService;
        webViewSvr?.PostWebMessageAsJson(JsonHelper.GenerateJsResponseJsonText(id, jsonObj));
        return 0;
    }

    /// <summary>
    /// Passes the path to the DistSearchCLrWrapper singleton's HandleDropFile; its outcome is not
    /// reported back.
    /// </summary>
    private void RequestLocalDrag(string path)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, filePath:{path}");
        SolleRa.CommonSpace.DistSearchCLrWrapper.GetInstance().HandleDropFile(path);
    }

    /// <summary>
    /// Builds a status object from the enum's integer value and posts it under the message id
    /// through JsonHelper. Nothing is sent if the web view service is missing.
    /// </summary>
    private void SendStatusToWeb(long id, FileOperationResult res)
    {
        var intRes = (int)res;
        var jsonObj = new JsonObject();
        jsonObj.Add("status", intRes);

        var webViewSvr = IocHelper.Services?.GetService(typeof(IWebViewService)) as IWebViewService;
        webViewSvr?.PostWebMessageAsJson(JsonHelper.GenerateJsResponseJsonText(id, jsonObj));
    }

}
