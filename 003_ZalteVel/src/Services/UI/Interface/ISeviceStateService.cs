/*
 * Extends the service-checker wrapper UI with Init, a registration id for state-change messages,
 * and an AI service status callback.
 */
using SolleRa.CommonSpace;

namespace ZalteVel.Services.UI.Interface
{
    interface ISeviceStateService : IServiceCheckerWrapperUI,  IBaseUIService
    {
        void SetRegisterServiceStateChangeID(long id);

        void OnAIServiceStateChange(bool service_status);
    }
}
