/*
 * Shows a toast asking whether to run PcManager and reports the choice to the rest of the app
 * through the default weak-reference messenger. The toast service is resolved once in the
 * constructor, so the IoC container must be built before this class is created.
 */
using SolleRa;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.EventMessage;
using System;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI.Xaml;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class MirrorServices : IMirrorServices
    {
        private INotifyToastUIService toast_service_ = null;
        private IToastModel toast_model_ = null;

        public MirrorServices()
        {
            toast_service_ = IocHelper.Services.GetService<INotifyToastUIService>();
        }

        void IMirrorServices.ShowRunPcManagerToast()
        {
            var title = ResourcesHelper.Resources("NeedRunPCManagerTitle");
            var content = ResourcesHelper.Resources("NeedRunPCManager");
            var continue_button_text = ResourcesHelper.Resources("Common_Cancel");
            var cancel_button_text = ResourcesHelper.Resources("Common_OpenNow");
            // Sends ContinueRunPcManager. SetToastButton below wires it to the right button, which
            // shows the Common_OpenNow text.
            Action continue_action = () =>
            {
                var close_pcmgr_message = new CommonBusinessMessage() { CurBusinessType = CommonBusinessMessage.BusinessType.ContinueRunPcManager };
                WeakReferenceMessenger.Default.Send(close_pcmgr_message, CommonBusinessMessage.MessageToke);
            };
            Action cancel_action = () =>
            {
                var close_pcmgr_message = new CommonBusinessMessage() { CurBusinessType = CommonBusinessMessage.BusinessType.ExitPcManager };
                WeakReferenceMessenger.Default.Send(close_pcmgr_message, CommonBusinessMessage.MessageToke);
            };

            // Every call creates a new model and overwrites toast_model_.
            toast_model_ = toast_service_.GenerateToastModel(NotifyToastType.CommonNotifyType);
            toast_model_.SetToastMain(title, content);
            // The left button shows the Common_Cancel text and runs cancel_action, which sends
            // ExitPcManager.
            toast_model_.SetToastButton(continue_button_text, cancel_button_text, cancel_action, continue_action);
            toast_service_.ShowCommonToast(toast_model_);
        }
    }
}
