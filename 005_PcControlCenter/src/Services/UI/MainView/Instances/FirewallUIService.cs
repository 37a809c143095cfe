/*
 * Shows or hides a firewall-repair toast when FirewallWrapper asks. Init registers with the
 * wrapper and resolves the toast service. OnPromptRepair(true) builds and shows a new toast whose
 * right button calls HandleRepair, and false closes the last such toast if it is still visible.
 */
using Microsoft.UI.Xaml;
using SolleRa;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Reflection;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class FirewallUIService : IFirewallUIService, SolleRa.IFirewallWrapperUI
    {
        #region IUIService

        private IToastModel _firewallRepairModel;
        private INotifyToastUIService _uiService;

        public void Init()
        {
            SolleRa.FirewallWrapper.GetInstance().AddUI(this);
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        }
        #endregion

        public void OnPromptRepair(bool show)
        {
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, show = {show}.");
            if (show)
            {
                var Title = ResourcesHelper.Resources("FirewallRepairTitle");
                var Content = ResourcesHelper.Resources("FirewallRepairContent");
                var Lable = ResourcesHelper.Resources("Common_Cancel");
                var Right = ResourcesHelper.Resources("FirewallRepairRButton");
                Action right = () =>
                {
                    SolleRa.FirewallWrapper.GetInstance().HandleRepair();
                };
                // Each prompt overwrites this field, so a later hide request can only close the
                // most recent repair toast.
                _firewallRepairModel = _uiService.GenerateToastModel(NotifyToastType.CommonNotifyType);
                _firewallRepairModel.SetToastMain(Title, Content, null, VerticalAlignment.Center);
                _firewallRepairModel.SetToastButton(Lable, Right, null, right, null, true,true);
                _firewallRepairModel.SetToastTimeout(10, false);
                _uiService.ShowCommonToast(_firewallRepairModel);
            }
            else
            {
                // A hide request with no earlier toast, or with one no longer visible, does
                // nothing.
                if (_firewallRepairModel != null && IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_firewallRepairModel, null))
                {
                    _uiService.CloseToast(_firewallRepairModel);
                }
            }
        }
    }
}
