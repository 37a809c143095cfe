// STAND-IN for SvrCModuleClrWrapper.ModuleController of the C++/CLI bridge to the background
// service's modules (performance mode, eye protection, ...): the native side runs a JSON request
// {"Method": ..., "Params": ...} in a module and answers through OnSuccessEvent or OnFailureEvent.
// Here no module runs, so every request is answered through OnFailureEvent for its method and
// id, the message a response envelope the page can read.
using System.Text.Json;

namespace SvrCModuleClrWrapper
{
    public delegate void ModuleSuccessEventHandler(string method, string response, long query_id);

    public delegate void ModuleFailureEventHandler(string method, int error_code, string error_msg, long query_id);

    public partial class ModuleController
    {
        /// <summary>The error code of a request no module could run.</summary>
        public const int ErrorModuleUnavailable = -1;

        private static readonly ModuleController _instance = new();

        public static ModuleController GetInstance() => _instance;

        public event ModuleSuccessEventHandler OnSuccessEvent;

        public event ModuleFailureEventHandler OnFailureEvent;

        /// <summary>Answers the request's method as failed: no module runs here.</summary>
        public void Execute(string json, long query_id)
        {
            OnFailureEvent?.Invoke(ReadMethod(json), ErrorModuleUnavailable, UnavailableMessage, query_id);
        }

        internal static string ReadMethod(string json)
        {
            try
            {
                using JsonDocument document = JsonDocument.Parse(json);
                if (document.RootElement.ValueKind == JsonValueKind.Object
                    && (document.RootElement.TryGetProperty("Method", out JsonElement method)
                        || document.RootElement.TryGetProperty("method", out method)))
                {
                    return method.GetString() ?? string.Empty;
                }
            }
            catch (JsonException)
            {
            }
            return string.Empty;
        }
    }
}
