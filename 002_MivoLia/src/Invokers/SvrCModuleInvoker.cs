/*
 * Wraps a module behind ApiWrapperInternal and turns its three callbacks into static .NET events.
 * CreateSvrCModule registers the callbacks before creating the module, and DestroySvrCModule
 * clears them before destroying it. Between the two, Execute sends requests tagged with a query
 * id, and results come back through OnSuccessEvent, OnFailureEvent or OnCookiesEvent.
 */
namespace MivoLia.Invokers
{
    public static class SvrCModuleInvoker
    {
        /// <summary>
        /// These static fields keep one delegate of each kind reachable for the life of the class.
        /// The same instances are registered on every create and are not collected while
        /// registered.
        /// </summary>
        private static OnSuccessCallback _onSuccessCallback   = new OnSuccessCallback(OnSuccessHandled);
        private static OnFailureCallback _onFailureCallback   = new OnFailureCallback(OnFailureHandled);
        private static OnCookiesCallback _onCookiesCallback   = new OnCookiesCallback(OnCookiesHandled);

        public static event OnSuccessCallback OnSuccessEvent;
        public static event OnFailureCallback OnFailureEvent;
        public static event OnCookiesCallback OnCookiesEvent;

        public static bool CreateSvrCModule()
        {
            ApiWrapperInternal.SetOnSuccessCallbackInternal(_onSuccessCallback);
            ApiWrapperInternal.SetOnFailureCallbackInternal(_onFailureCallback);
            ApiWrapperInternal.SetOnCookiesCallbackInternal(_onCookiesCallback);

            return ApiWrapperInternal.CreateSvrCModuleInternal();
        }

        public static bool DestroySvrCModule()
        {
            ApiWrapperInternal.SetOnSuccessCallbackInternal(null);
            ApiWrapperInternal.SetOnFailureCallbackInternal(null);
            ApiWrapperInternal.SetOnCookiesCallbackInternal(null);

            return ApiWrapperInternal.DestroySvrCModuleInternal();
        }

        public static bool Execute(string request, long query_id)
        {
            return ApiWrapperInternal.ExecuteInternal(request, query_id);
        }

        private static void OnSuccessHandled(string method, string response, long query_id)
        {
            // With no subscriber the callback is dropped silently; the same holds for the two
            // handlers below.
            OnSuccessEvent?.Invoke(method, response, query_id);
        }
        
        private static void OnFailureHandled(string method, int error_code, string error_msg, ulong query_id)
        {
            OnFailureEvent?.Invoke(method, error_code, error_msg, query_id);
        }
        
        private static void OnCookiesHandled(string method, string response)
        {
            OnCookiesEvent?.Invoke(method, response);
        }
    }
}
