/*
 * Handles the cast button by mode on a thread-pool task, so the caller returns at once. Open and
 * Trigger show the Miracast device list sub-panel with the mode passed along. Close marks the
 * Miracast function button closed, stops casting through the native MiracastWrapper singleton and
 * sets the tracking flag that the stop was operated.
 */
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Views;
using PcControlCenter.Views.SubViews;
using PcManagerSharedLib;
using System.Threading.Tasks;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class MiracastService : IMiracastService
    {
        /// <summary>
        /// Resolved once from the service container when the instance is created.
        /// </summary>
        private readonly IMainControlService _mainControlService = IocHelper.Services.GetService<IMainControlService>();
        void IMiracastService.OpenCastScreen(SynergeyActionMode mode)
        {
            // The task is not awaited, so the call returns before the panel shows or casting
            // stops, and errors thrown inside stay with the task.
            Task.Run(() =>
            {
                LogDebug($"OpenCastScreen->mode:{mode}");
                switch (mode)
                {
                    case SynergeyActionMode.Open:
                        _mainControlService.ShowSubPanel(SubViewType.MiracastDeviceList, new DeviceListPageNavArgs() { Mode = mode });
                        break;

                    case SynergeyActionMode.Close:
                        _mainControlService.SetFunctionButtonClosed(FunctionType.Miracast);
                        var miracastNativeService = MiracastWrapper.GetInstance();
                        miracastNativeService.HandleStopMiracast();
                        LogDebug("首页点击投屏按钮停止投屏");
                        Singleton<OneTrackMiracastChild>.Instance.IsOperatedStop = true;
                        break;

                    case SynergeyActionMode.Trigger:
                        var deviceService = IocHelper.Services.GetService<IDeviceService>();
                        var tv = deviceService.GetSubClass<DeviceTVModel>();
                        // Trigger shows the same list as Open, differing only in the mode carried
                        // by the navigation args.
                        _mainControlService.ShowSubPanel(SubViewType.MiracastDeviceList, new DeviceListPageNavArgs() { Mode = mode });

                        break;
                }

            });
           
        }

        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug("MiracastService-->" + message);
        }
    }
}
