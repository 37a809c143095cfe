/*
 * Routes two web messages about a service's state. One records the message id with the service
 * state service and then initializes the ServiceCheckerCLrWrapper singleton. The other asks that
 * singleton to repair the service. Other method names are ignored.
 */
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;
namespace ZalteVel.JSNativeInterop.Handlers;
class ServiceStateMsgHandler : WebMsgHandler
{
    public void OnMessageReceived(JsMessage msg)
    {
        if (msg.Request?.Method == "register_aiservice_state_change")
        {
            OnRegisterAIServiceStateChange(msg);
        }
        else if (msg.Request?.Method == "repair_aiservice")
        {
            OnRepairAIService(msg);
        }
    }

    public void OnRegisterAIServiceStateChange(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},msg.Id:{msg.Id}");

        // The id is stored before Init is called.
        var searchUISvr = IocHelper.Services?.GetService(typeof(ISeviceStateService)) as ISeviceStateService;
        searchUISvr?.SetRegisterServiceStateChangeID(msg.Id);
        SolleRa.CommonSpace.ServiceCheckerCLrWrapper.GetInstance().Init();
    }

    public void OnRepairAIService(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},msg.Id:{msg.Id}");
        SolleRa.CommonSpace.ServiceCheckerCLrWrapper.GetInstance().HandleRepairService();
    }
}
