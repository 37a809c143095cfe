/*
 * Acts as a singleton client on a named pipe. It parses each incoming message as a protobuf
 * Command and turns popup window requests into toast notifications. When the user clicks, ticks
 * the checkbox, closes the toast or lets it time out, it sends a PopupActionRequest back over the
 * same pipe. toastDict maps each popup Id to its toast model and is shared by two sides: UI-thread
 * code that creates toasts and reacts to clicks, and the receive handler that applies close
 * requests. uiService is resolved only in the connect handler, so popup handling relies on that
 * event having fired. StartPipe and StopPipe are driven from outside, and HandleTurboAction sends
 * one fixed request.
 */
using Google.Protobuf;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using NLog;
using PcCSharpIPC;
using PcControlCenter.Helper;
using PcControlCenter.Models;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using PipeClrWrapper;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Windows.UI.Popups;
using Bratelix.Pc.Host;

namespace MivoLia.Services
{
    public class PipeService
    {
        /// <summary>
        /// Lazy gives one shared instance, built on the first GetInstance call; the default Lazy
        /// mode also keeps concurrent first calls from building two.
        /// </summary>
        private static readonly Lazy<PipeService> _instance = new Lazy<PipeService>(() => new PipeService());
        private PipeClient pipeClient;
        /// <summary>
        /// Assigned in PipeClient_OnConnected and used to create, show and close every toast.
        /// </summary>
        private INotifyToastUIService uiService;
        /// <summary>
        /// Keyed by popup Id and holding toasts that are open or about to be shown. It is
        /// concurrent because PopupCloseRequest removes entries on the receive thread while adds
        /// and lookups happen on the UI thread.
        /// </summary>
        private ConcurrentDictionary<string, IToastModel> toastDict;

        private PipeService()
        {
            // Events are subscribed right after construction and before StartPipe can call Start.
            pipeClient = new PipeClient(@"\\.\pipe\EEE5A3CD-797C-4795-9794-667AA868AC07");
            pipeClient.OnConnected += PipeClient_OnConnected;
            pipeClient.OnDisconnected += PipeClient_OnDisconnected;
            pipeClient.OnDataReceived += PipeClient_OnDataReceived;
            toastDict = new ConcurrentDictionary<string, IToastModel>();
        }

        /// <summary>
        /// Gets the payload bytes through GetProtoData, parses them as a Command and dispatches on
        /// its oneof case. A parse or dispatch exception is logged and the message is dropped. Work
        /// queued to the UI thread runs after this method returns, outside this try block.
        /// </summary>
        private void PipeClient_OnDataReceived(byte[] data)
        {
            WriteLog($"Received data of length: {data.Length}");
            try
            {
                byte[] protoBytes = pipeClient.GetProtoData(data);
                var command = Command.Parser.ParseFrom(protoBytes);
                WriteLog($"Parsed command ActionCase: {command.ActionCase}");
                switch (command.ActionCase)
                {
                    case Command.ActionOneofCase.StopResponse:
                        // StopResponse is only written to the console; no state changes.
                        Console.WriteLine($"Received StopResponse: {command.StopResponse.PluginName}");
                        break;
                    case Command.ActionOneofCase.PopupWindowRequest:
                        WriteLog($"Received PopupWindowRequest: {command.PopupWindowRequest.PluginName}");
                        // Building and showing the toast is queued onto the UI thread, so the
                        // receive handler returns without waiting for the UI.
                        Task.Run(() =>
                        {
                            UIDispathHelper.TryEnqueue(() =>
                            {
                                var popWindow = command.PopupWindowRequest;
                                WriteLog($"Request ID:{popWindow.Id},IconType:{popWindow.IconType}");

                                // The model is generated before the duplicate check, so a
                                // duplicate request still creates one that is then dropped.
                                var toastModel = uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                                // A second request with an Id already in the dictionary is logged
                                // and ignored, and the first toast stays as it is.
                                if (toastDict.TryAdd(popWindow.Id, toastModel))
                                {
                                    WriteLog("New WindowId:" + popWindow.Id);
                                }
                                else
                                {
                                    WriteLog("Duplicate WindowId:" + popWindow.Id);
                                    return;
                                }
                                // IconType 1 to 4 selects an asset URI; 0 or any other value
                                // leaves iconUri null when it is passed to SetToastMain.
                                Uri iconUri = null;
                                switch (popWindow.IconType)
                                {
                                    case 0:
                                        break;
                                    case 1:  Uri warning_blue= new Uri("ms-appx:///PcControlCenter/Assets/Images/warning_blue.svg");
                                        iconUri = warning_blue;
                                        break;
                                    case 2: Uri check_mark= new Uri("ms-appx:///PcControlCenter/Assets/Images/check_mark.svg");
                                        iconUri = check_mark;
                                        break;
                                    case 3:
                                        Uri exclamation_mark= new Uri("ms-appx:///PcControlCenter/Assets/Images/exclamation_mark.svg");
                                        iconUri = exclamation_mark;
                                        break;
                                    case 4: Uri warning_red= new Uri("ms-appx:///PcControlCenter/Assets/Images/warning_red.svg");
                                        iconUri = warning_red;
                                        break;
                                }
                                WriteLog($"Title:{popWindow.Title},Content:{popWindow.Content},Buttons Count:{popWindow.Buttons.Count}");
                                toastModel.SetToastMain(

                                    popWindow.Title,
                                    popWindow.Content,
                                    iconUri,
                                    VerticalAlignment.Center);
                                // The checkbox is set up only when the message carries a checkbox
                                // with non-empty text.
                                if (popWindow.CheckBox != null && string.IsNullOrEmpty(popWindow.CheckBox.Text) == false)
                                {
                                    toastModel.SetToastCheckBox(popWindow.CheckBox.Text);
                                    toastModel.CheckboxChangedAction = (bool isChecked) =>
                                    {
                                        WriteLog($"CheckboxChangedAction Invoke:{popWindow.Id}, Checked:{isChecked}");
                                        // Reports the checkbox state as "Action:yes" or
                                        // "Action:no". For example, Action "remember" while
                                        // checked gives "remember:yes". Changing the checkbox does
                                        // not close the toast.
                                        string action = popWindow.CheckBox.Action + ":" + ((isChecked) ? "yes" : "no");
                                        byte[] sendData = new Command
                                        {
                                            PopupActionRequest = new PopupActionRequest
                                            {
                                                PluginName = popWindow.PluginName,
                                                Action = action,
                                                Id = popWindow.Id,
                                                Context = popWindow.Context,
                                            }
                                        }.ToByteArray();
                                        pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                                    };
                                }
                                // Only Buttons[0] and Buttons[1] are used, as left and right. Any
                                // further buttons are ignored, and with a single button the right
                                // button text is cleared.
                                if (popWindow.Buttons.Count > 0)
                                {
                                    toastModel.LeftButtonContent = popWindow.Buttons[0].Text;
                                    toastModel.LeftBtnAction = () =>
                                    {
                                        WriteLog("LeftBtnAction Invoke:" + popWindow.Id);
                                        // Closing first removes the Id from toastDict, so a later
                                        // auto-close or PopupCloseRequest for the same Id finds no
                                        // entry.
                                        CloseToastWindow(popWindow.Id, toastModel);
                                        byte[] sendData = new Command
                                        {
                                            PopupActionRequest = new PopupActionRequest
                                            {
                                                PluginName = popWindow.PluginName,
                                                Action = popWindow.Buttons[0].Action,
                                                Id = popWindow.Id,
                                                Context = popWindow.Context,
                                            }
                                        }.ToByteArray();
                                        pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                                    };
                                }
                                if (popWindow.Buttons.Count > 1)
                                {
                                    toastModel.RightButtonContent = popWindow.Buttons[1].Text;
                                    toastModel.RightBtnAction = () =>
                                    {
                                        WriteLog("RightBtnAction Invoke:" + popWindow.Id);
                                        CloseToastWindow(popWindow.Id, toastModel);
                                        byte[] sendData = new Command
                                        {
                                            PopupActionRequest = new PopupActionRequest
                                            {
                                                PluginName = popWindow.PluginName,
                                                Action = popWindow.Buttons[1].Action,
                                                Id = popWindow.Id,
                                                Context = popWindow.Context,
                                            }
                                        }.ToByteArray();
                                        pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                                    };
                                }
                                else
                                {
                                    toastModel.RightButtonContent = string.Empty;
                                }
                                // Closing from the toast itself reports the fixed action "close"
                                // to the plugin.
                                toastModel.SetToastCloseAction(() =>
                                {
                                    WriteLog("CloseBtnAction Invoke:" + popWindow.Id);
                                    CloseToastWindow(popWindow.Id, toastModel);
                                    byte[] sendData = new Command
                                    {
                                        PopupActionRequest = new PopupActionRequest
                                        {
                                            PluginName = popWindow.PluginName,
                                            Id = popWindow.Id,
                                            Context = popWindow.Context,
                                            Action = "close"
                                        }
                                    }.ToByteArray();
                                    pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                                });
                                // A PopupCloseRequest handled on the receive thread may remove the
                                // Id after TryAdd but before this point; in that case the toast is
                                // never shown.
                                if (toastDict.ContainsKey(popWindow.Id))
                                {

                                    uiService.ShowCommonToast(toastModel);
                                    WriteLog("ShowCommonToast:" + popWindow.Id + ",Title:" + toastModel.Title);
                                    // 如果没有按钮，5秒后自动关闭窗口
                                    if (popWindow.Buttons.Count == 0)
                                    {
                                        // The continuation runs on a pool thread, so the close is
                                        // marshalled back to the UI thread, where toast objects
                                        // are handled.
                                        Task.Delay(5000).ContinueWith(_ =>
                                        {
                                            PcControlCenter.Helper.UIDispathHelper.TryEnqueue(() =>
                                            {
                                                // 检查窗口是否仍然存在，如果存在则关闭
                                                if (toastDict.ContainsKey(popWindow.Id))
                                                {
                                                    WriteLog("Auto closing window after 5 seconds: " + popWindow.Id);
                                                    CloseToastWindow(popWindow.Id, toastModel);
                                                    // An auto-close is reported to the plugin with the
                                                    // same "close" action as a user close.
                                                    byte[] sendData = new Command
                                                    {
                                                        PopupActionRequest = new PopupActionRequest
                                                        {
                                                            PluginName = popWindow.PluginName,
                                                            Id = popWindow.Id,
                                                            Context = popWindow.Context,
                                                            Action = "close"
                                                        }
                                                    }.ToByteArray();
                                                    pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                                                }
                                            });
                                        });
                                    }
                                }
                                else
                                {
                                    WriteLog("无法显示窗口，窗口显示前收到close消息，windowId 已被移除");
                                }
                            });
                        });
                        break;
                    case Command.ActionOneofCase.PopupCloseRequest:
                        var closeRequest = command.PopupCloseRequest;
                        WriteLog($"Received {command.PopupCloseRequest.PluginName} PopupCloseRequest ID:" + closeRequest.Id);
                        // Passes no model, so CloseToastWindow closes the stored toast when the Id
                        // is known.
                        CloseToastWindow(closeRequest.Id, null);
                        break;
                    case Command.ActionOneofCase.XiaoaiActionResponse:
                        // The response is only logged.
                        WriteLog($"Received XiaoaiActionResponse: {command.XiaoaiActionResponse.Success}");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("PipeService", "Failed to parse command: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the Id from toastDict. If an entry existed, the stored model replaces the toast
        /// argument. CloseToast is called in both cases, so for an unknown Id with no argument it
        /// receives null.
        /// </summary>
        private void CloseToastWindow(string windowId, IToastModel toast = null)
        {
            WriteLog($"CloseToastWindow WindowId:{windowId},Dic Count:{toastDict.Count}");
            if (toastDict.TryRemove(windowId, out var toastModel))
            {
                toast = toastModel;
                WriteLog("Close Toast:" + toastModel.Title + ",Id:" + windowId);
            }
            uiService.CloseToast(toast);
        }

        public static PipeService GetInstance()
        {
            return _instance.Value;
        }

        private void PipeClient_OnDisconnected()
        {
            WriteLog("Pipe disconnected.");
        }

        /// <summary>
        /// uiService is looked up again on every connect.
        /// </summary>
        private void PipeClient_OnConnected()
        {
            WriteLog("Pipe connected.");
            uiService = PcControlCenter.Helper.IocHelper.Services.GetService<INotifyToastUIService>();
        }

        /// <summary>
        /// Start failures are logged and not rethrown, so callers cannot see them.
        /// </summary>
        public void StartPipe()
        {
            try
            {
                pipeClient.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Error("PipeService", "StartPipe" + ex.Message);
            }
        }
        /// <summary>
        /// Stop failures are likewise logged only.
        /// </summary>
        public void StopPipe()
        {
            try
            {
                pipeClient.Stop();
            }
            catch (Exception ex)
            {
                LogHelper.Error("PipeService", "StopPipe" + ex.Message);
            }
        }

        /// <summary>
        /// Sends an XiaoaiActionRequest with action 1, a fixed context string and plugin name
        /// "PluginPerfMon". Any XiaoaiActionResponse that arrives is only logged by the receive
        /// handler.
        /// </summary>
        public void HandleTurboAction()
        {
            try
            {
                byte[] sendData = new Command
                {
                    XiaoaiActionRequest = new XiaoaiActionRequest
                    {
                        Action = 1,
                        Context = "context",
                        PluginName = "PluginPerfMon"
                    }
                }.ToByteArray();
                pipeClient.SendByteArrayWithType(ActionType.Command, sendData);
                WriteLog($"HandleTurboAction");
            }
            catch (Exception ex)
            {
                LogHelper.Error("PipeService", "HandleTurboAction" + ex.Message);
            }
        }
        /// <summary>
        /// Every message from this class goes to debug level under the tag "PipeService".
        /// </summary>
        private void WriteLog(string msg) {
            LogHelper.Debug("PipeService", msg);
        }
    }
}
