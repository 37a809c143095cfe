/*
 * Request message sent through the CommunityToolkit MVVM messenger to ask for one of the listed
 * business actions. The action is named by CurBusinessType, with optional Param text. The handler
 * replies asynchronously with a Business result.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace PcControlCenter.EventMessage
{
    public class CommonBusinessMessage : AsyncRequestMessage<Business>
    {
        public enum BusinessType
        {
            OpenClientWindow,
            OpenClientSettingPage,
            LanviRaWindowBusiness,
            HandleMeetingAssistantService,
            OpenClientSystemOptimization,
            NotifyScreenArrangementOption,
            NotifyWebBusiness,
            ExitPcManager,
            ContinueRunPcManager,
            LanviRaStatusBussiness,
            DriveDetectionService,
            PostToWebScanDriverStateService,
            OpenClipboardSettingPage,
            PostToWebIntent,
            HandleTurboAction,
            EyeProtectionSwith
        }

        public BusinessType CurBusinessType { get; set; }

        public string Param { get; set; }

        /// <summary>
        /// Static text shared by all instances and equal to the class name; this class does not
        /// read it itself.
        /// </summary>
        public static string MessageToke = "CommonBusinessMessage";

    }
}
