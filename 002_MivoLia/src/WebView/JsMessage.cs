using System.Text.Json.Serialization;

namespace MivoLia.WebView
{
    public enum QueryMode
    {
        Request,
        Cancel
    }

    /// <summary>
    /// What the page posts through chrome.webview.postMessage: {"mode": 0, "data": {...}}.
    /// </summary>
    public class JsQuery
    {
        [JsonPropertyName("mode")]
        public QueryMode Mode { get; set; }

        [JsonPropertyName("data")]
        public JsMessage Data { get; set; }
    }

    /// <summary>
    /// One call of the page: its id (answered in JsResponse.Id), whether the page keeps listening
    /// (register_* calls), and the request handed to a handler or the native module.
    /// </summary>
    public class JsMessage
    {
        [JsonPropertyName("id")]
        public long Id { get; set; }

        [JsonPropertyName("persistent")]
        public bool? Persistent { get; set; }

        [JsonPropertyName("request")]
        public JsRequest Request { get; set; }
    }

    /// <summary>
    /// The request as the native module takes it (serialized whole): {"method": ..., "params": {...}}.
    /// </summary>
    public class JsRequest
    {
        [JsonPropertyName("method")]
        public string Method { get; set; }

        [JsonPropertyName("params")]
        public Dictionary<string, object> Params { get; set; }
    }
}
