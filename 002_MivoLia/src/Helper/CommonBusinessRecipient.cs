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
    /// <summary>
    /// Registers itself on the default weak messenger. Since the reference is weak, the owner must
    /// keep this instance alive or messages stop arriving.
    /// </summary>
    public class CommonBusinessRecipient : IRecipient<CommonBusinessMessage>
    {
        public CommonBusinessRecipient()
        {
            // Registered under the MessageToke channel, so only messages sent with that same token
            // reach Receive.
            WeakReferenceMessenger.Default.Register<CommonBusinessMessage, string>(this, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// Routes each business type to its handler. Types not listed here are ignored without
        /// logging.
        /// </summary>
        public void Receive(CommonBusinessMessage message)
        {
            switch (message.CurBusinessType)
            {
                case CommonBusinessMessage.BusinessType.MainWindow:
                    App.Current.StartupWindow.Activate();
                    break;
                case CommonBusinessMessage.BusinessType.SetSetting:
                    PcControlCenterService.GetInstance().OpenClientSetPage();
                    break;
                case CommonBusinessMessage.BusinessType.ActiveLanviRaWindow:
                    PcControlCenterService.GetInstance().HandleMeetingAssistantMessageFromPcControlCenter(message);
                    break;
                case CommonBusinessMessage.BusinessType.OpenSystemOptimation:
                    PcControlCenterService.GetInstance().OpenClientSystemOptimization();
                    break;
                case CommonBusinessMessage.BusinessType.NotifyScreenIndexMessage:
                    PcControlCenterService.GetInstance().NotifyScreenArrangementOption(message);
                    break;
                case CommonBusinessMessage.BusinessType.CloseLanviRaWindow:
                    PcControlCenterService.GetInstance().CloseLanviRaWindow();
                    break;
                case CommonBusinessMessage.BusinessType.HandleDriveDetectionService:
                    PcControlCenterService.GetInstance().HandleDriveDetectionService(message);
                    break;
                case CommonBusinessMessage.BusinessType.WebScanDriverState:
                    PcControlCenterService.GetInstance().HandlePostToWebScanDriverStateService(message);
                    break;
                case CommonBusinessMessage.BusinessType.PostToWeb:
                    PcControlCenterService.GetInstance().NotifyWebBusiness(message);
                    break;
                case CommonBusinessMessage.BusinessType.QuitApp:
                    App.Current.ExitApp();
                    break;
                // Covers the case where the main process is launched from outside with autostart
                // arguments.
                case CommonBusinessMessage.BusinessType.LaunchedPcManager:
                    // 处理UP拉起主进程并附带开机自大参数的场景。
                    App.Current.HandleLaunchedBusiness();
                    break;
                case CommonBusinessMessage.BusinessType.PcControlLanviraStatus:
                {
                    PcControlCenterService.GetInstance().SyncLanviRaStatus(message);
                    break;
                }
                case CommonBusinessMessage.BusinessType.ShowPcClipboardGuidPage:
                    PcControlCenterService.GetInstance().OpenClipboardSetPage();
                    break;
                case CommonBusinessMessage.BusinessType.PostToWebIntent:
                    PcControlCenterService.GetInstance().PostToWebIntent(message.Param);
                    break;
                case CommonBusinessMessage.BusinessType.HandleTurboAction:
                    MivoLia.Services.PipeService.GetInstance().HandleTurboAction();
                    break;
                case CommonBusinessMessage.BusinessType.EyeProtectionSwith:
                    PcControlCenterService.GetInstance().HandleEyeProtectionSwith(message);
                    break;
                default:
                    break;
            }
        }
    }
}
