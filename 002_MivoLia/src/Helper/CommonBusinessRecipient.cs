/*
 * Routes cross-component business requests to the code that carries them out. Constructing an
 * instance subscribes it to the default weak-reference messenger on the CommonBusinessMessage
 * token channel. Each message then reaches Receive, which switches on its business type and calls
 * into the app object, the PcControlCenterService singleton or the pipe service. Some targets get
 * the whole message, one gets only its Param, and the rest take no arguments.
 */
using CommunityToolkit.Mvvm.Messaging;
using PcControlCenter;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using MivoLia.Pages;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.Services.PcControlService;

namespace MivoLia.Helper
{
    public class CommonBusinessRecipient : IRecipient<CommonBusinessMessage>
    {
        /// <summary>
        /// Registration happens here, so nothing is received until an instance exists. The
        /// messenger holds the recipient weakly, so the instance must be kept referenced elsewhere
        /// or it can be collected and stop receiving. Only messages sent with the same token reach
        /// it.
        /// </summary>
        public CommonBusinessRecipient()
        {
            WeakReferenceMessenger.Default.Register<CommonBusinessMessage, string>(this, CommonBusinessMessage.MessageToke);
        }

        public void Receive(CommonBusinessMessage message)
        {
            // The messenger calls Receive synchronously on the sender's thread, so each branch
            // runs on whatever thread sent the message.
            switch (message.CurBusinessType)
            {
                case CommonBusinessMessage.BusinessType.OpenClientWindow:
                    App.Current.StartupWindow.Activate();
                    break;
                case CommonBusinessMessage.BusinessType.OpenClientSettingPage:
                    PcControlCenterService.GetInstance().OpenClientSetPage();
                    break;
                // The whole message is forwarded so the service can read whatever fields it needs.
                // The same holds for the other cases that pass message.
                case CommonBusinessMessage.BusinessType.HandleMeetingAssistantService:
                    PcControlCenterService.GetInstance().HandleMeetingAssistantMessageFromPcControlCenter(message);
                    break;
                case CommonBusinessMessage.BusinessType.OpenClientSystemOptimization:
                    PcControlCenterService.GetInstance().OpenClientSystemOptimization();
                    break;
                case CommonBusinessMessage.BusinessType.NotifyScreenArrangementOption:
                    PcControlCenterService.GetInstance().NotifyScreenArrangementOption(message);
                    break;
                case CommonBusinessMessage.BusinessType.LanviRaWindowBusiness:
                    PcControlCenterService.GetInstance().CloseLanviRaWindow();
                    break;
                case CommonBusinessMessage.BusinessType.DriveDetectionService:
                    PcControlCenterService.GetInstance().HandleDriveDetectionService(message);
                    break;
                case CommonBusinessMessage.BusinessType.PostToWebScanDriverStateService:
                    PcControlCenterService.GetInstance().HandlePostToWebScanDriverStateService(message);
                    break;
                case CommonBusinessMessage.BusinessType.NotifyWebBusiness:
                    PcControlCenterService.GetInstance().NotifyWebBusiness(message);
                    break;
                case CommonBusinessMessage.BusinessType.ExitPcManager:
                    App.Current.ExitApp();
                    break;
                case CommonBusinessMessage.BusinessType.ContinueRunPcManager:
                    // 处理UP拉起主进程并附带开机自大参数的场景。
                    App.Current.HandleLaunchedBusiness();
                    break;
                case CommonBusinessMessage.BusinessType.LanviRaStatusBussiness:
                {
                    PcControlCenterService.GetInstance().SyncLanviRaStatus(message);
                    break;
                }
                case CommonBusinessMessage.BusinessType.OpenClipboardSettingPage:
                    PcControlCenterService.GetInstance().OpenClipboardSetPage();
                    break;
                case CommonBusinessMessage.BusinessType.PostToWebIntent:
                    // Only the Param value is forwarded here, not the message itself.
                    PcControlCenterService.GetInstance().PostToWebIntent(message.Param);
                    break;
                case CommonBusinessMessage.BusinessType.HandleTurboAction:
                    MivoLia.Services.PipeService.GetInstance().HandleTurboAction();
                    break;
                case CommonBusinessMessage.BusinessType.EyeProtectionSwith:
                    PcControlCenterService.GetInstance().HandleEyeProtectionSwith(message);
                    break;
                // Unknown or unhandled business types are ignored, and nothing is logged.
                default:
                    break;
            }
        }
    }
}
