/*
 * Handles window-related web messages: minimize, close and activate the main window, and record
 * message ids for intent and session notifications in RegisterID. Dispatch is by exact method
 * name, and other names are ignored.
 */
using System.Windows;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVelSharedLib;
namespace ZalteVel.JSNativeInterop.Handlers;

class WindowMsgHandler : WebMsgHandler
{
    public void OnMessageReceived(JsMessage msg)
    {
        if (msg.Request?.Method == "window_minimize")
        {
            OnMinimize(msg.Request);
        }
        else if (msg.Request?.Method == "window_close")
        {
            OnClose(msg.Request);
        }
        else if (msg.Request?.Method == "set_window_active")
        {
            OnActive(msg.Request);
        }
        else if (msg.Request?.Method == "register_intent")
        {
            OnRegisterIntent(msg.Id);
        }
        else if (msg.Request?.Method == "register_session_notify")
        {
            OnRegisterSessionNotify(msg.Id);
        }
    }
    
    public void OnClose(JsRequest request)
    {
        LogHelper.Info(LogConsts.AppTag, "WindowMsgHandler OnClose");
        // Closes Application.Current.MainWindow; these window handlers do not read the request
        // argument.
        Application.Current.MainWindow.Close();
    }

    public void OnMinimize(JsRequest request)
    {
        LogHelper.Info(LogConsts.AppTag, "WindowMsgHandler OnMinimize");

        App.Current.MainWindow.WindowState = WindowState.Minimized;
    }

    public void OnActive(JsRequest request)
    {

        LogHelper.Info(LogConsts.AppTag, "WindowMsgHandler OnActive");

        // Delegates to MainHelper.ShowMainWindow.
        Helper.MainHelper.ShowMainWindow();
    }

    /// <summary>
    /// Stores the id first, then runs any search query left in the startup arguments. Clearing the
    /// query afterward means a later registration does not repeat that search.
    /// </summary>
    public void OnRegisterIntent(long id)
    {
        LogHelper.Info(LogConsts.AppTag, "WindowMsgHandler OnRegisterIntent");
        RegisterID.RegisterIntentId = id;
        var helper = MainHelper.GetInstance();
        if (!string.IsNullOrEmpty(helper.Args.SearchQuery))
        {
            helper.FileSearchForce(helper.Args.SearchQuery);
            helper.Args.SearchQuery = string.Empty;
        }
    }

    public void OnRegisterSessionNotify(long id)
    {
        LogHelper.Info(LogConsts.AppTag, $"WindowMsgHandler OnRegisterSessionNotify(),id:{id} ");
        // Only stores the id; nothing else happens here.
        RegisterID.RegisterSessionNotifyId = id;
    }
}
