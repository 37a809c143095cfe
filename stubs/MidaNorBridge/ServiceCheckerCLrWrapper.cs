// Stand-in for the bridge's AI service checker (native, watches and repairs the background AI
// service, which is not part of this build). The service is never found running: Init and a repair
// request report that state on the registered UI interfaces.
using System.Collections.Generic;

namespace SolleRa.CommonSpace
{
    public class ServiceCheckerCLrWrapper
    {
        private static readonly ServiceCheckerCLrWrapper instance_ = new ServiceCheckerCLrWrapper();
        private readonly List<IServiceCheckerWrapperUI> uis_ = new List<IServiceCheckerWrapperUI>();

        public static ServiceCheckerCLrWrapper GetInstance()
        {
            return instance_;
        }

        public void AddUI(IServiceCheckerWrapperUI ui)
        {
            if (!uis_.Contains(ui))
                uis_.Add(ui);
        }

        public void Init()
        {
            uis_.ForEach(ui => ui.OnAIServiceStateChange(false));
        }

        public void HandleRepairService()
        {
            uis_.ForEach(ui => ui.OnAIServiceStateChange(false));
        }
    }
}
