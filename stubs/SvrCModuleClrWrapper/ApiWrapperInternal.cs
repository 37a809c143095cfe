// STAND-IN for the flat entry points of the SvrCModuleClrWrapper bridge (no namespace, as the
// native export names them): the module takes native callbacks and JSON requests. No module runs
// here, so a request is answered as ModuleController answers it: through the failure callback,
// for its method and id.

public delegate void OnSuccessCallback(string method, string response, long query_id);

public delegate void OnFailureCallback(string method, int error_code, string error_msg, ulong query_id);

public delegate void OnCookiesCallback(string method, string response);

public static class ApiWrapperInternal
{
    private static OnFailureCallback _onFailure;
    private static bool _created;

    public static void SetOnSuccessCallbackInternal(OnSuccessCallback callback)
    {
    }

    public static void SetOnFailureCallbackInternal(OnFailureCallback callback) => _onFailure = callback;

    public static void SetOnCookiesCallbackInternal(OnCookiesCallback callback)
    {
    }

    public static bool CreateSvrCModuleInternal() => _created = true;

    public static bool DestroySvrCModuleInternal()
    {
        _created = false;
        return true;
    }

    /// <summary>False when the module was not created; otherwise the request is answered as failed.</summary>
    public static bool ExecuteInternal(string request, long query_id)
    {
        if (!_created)
        {
            return false;
        }
        _onFailure?.Invoke(SvrCModuleClrWrapper.ModuleController.ReadMethod(request),
            SvrCModuleClrWrapper.ModuleController.ErrorModuleUnavailable,
            SvrCModuleClrWrapper.ModuleController.UnavailableMessage, unchecked((ulong)query_id));
        return true;
    }
}
