// STAND-IN for SolleRa.EarphoneBusinessWrapper of the SolleRa C++/CLI bridge: the native side
// talks to the paired earphones; here a setting the code writes is kept and read back, and no
// earphone supports auto flow.
using System.Collections.Generic;

namespace SolleRa
{
    public class EarphoneBusinessWrapper
    {
        private static readonly EarphoneBusinessWrapper _instance = new();
        private readonly Dictionary<int, bool> _autoFlowEnabled = new();

        public static EarphoneBusinessWrapper GetInstance() => _instance;

        public bool IsSupportAutoFlowPod(int local_id) => false;

        public bool IsEnableAutoFlow(int local_id) => _autoFlowEnabled.TryGetValue(local_id, out bool enabled) && enabled;

        public void EnableAutoFlow(int local_id, bool enable) => _autoFlowEnabled[local_id] = enable;
    }
}
