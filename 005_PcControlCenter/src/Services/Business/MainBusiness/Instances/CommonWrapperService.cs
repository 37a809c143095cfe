/*
 * Registers itself with the CommonWrapper singleton as a UI listener and forwards the power
 * callbacks it receives to the meeting assistant service. Init must run for registration to
 * happen. Suspend passes true to NotifyPowerEvent and resume passes false.
 */
using SolleRa.CommonSpace;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class CommonWrapperService : ICommonWrapperService, ICommonWrapperUI, IBaseUIService
    {
        public void Init()
        {
            CommonWrapper.GetInstance().AddUI(this);
        }

        public void OnPowerResume()
        {
            LogHelper.Info(LogConsts.AppTag, "OnPowerResume called");
            IocHelper.Services.GetService<IMeetingAssistantService>().NotifyPowerEvent(false);
        }

        public void OnPowerSuspend()
        {
            LogHelper.Info(LogConsts.AppTag, "OnPowerSuspend called");
            IocHelper.Services.GetService<IMeetingAssistantService>().NotifyPowerEvent(true);
        }
    }
}
