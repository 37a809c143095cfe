// STAND-IN for the application-side-action part of the SolleRa C++/CLI bridge
// (ApplicationSideActionBusinessCLRWrapper, IApplicationSideActionUIWrapper and their data): the
// native side passes the voice assistant's actions to the PC manager and returns its results.
// Here no assistant is connected: no action arrives, and the results sent back are taken.
using System.Collections.Generic;

namespace SolleRa
{
    /// <summary>0 is success; the control center sends negative codes for failures.</summary>
    public enum TargetCodeWrapper
    {
        Success = 0
    }

    public class TargetInputWrapper
    {
        public string type;
        /// <summary>The action's parameters, as JSON.</summary>
        public string @in;
        public string client_request_id;
        public string action_request_id;
    }

    public class TargetOutputWrapper
    {
        public TargetCodeWrapper target_code;
        public string client_request_id;
        public string target_response_id;
        public string target_out;
    }

    public interface IApplicationSideActionUIWrapper
    {
        void ExecuteAction(IEnumerable<TargetInputWrapper> target_inputs);
    }

    public class ApplicationSideActionBusinessCLRWrapper
    {
        private static readonly ApplicationSideActionBusinessCLRWrapper _instance = new();

        public static ApplicationSideActionBusinessCLRWrapper GetInstance() => _instance;

        public void SetApplicationSideActionUIWrapperPtr(IApplicationSideActionUIWrapper ui)
        {
        }

        public void OnExecuteActionStatus(IEnumerable<TargetOutputWrapper> outputs)
        {
        }

        public void NotifyActionChanged()
        {
        }
    }
}
