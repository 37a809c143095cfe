/*
 * JSON shape of a web-page message: a numeric id, an optional persistent flag, and a request
 * holding a method name and a params object.
 */
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace ZalteVel.JSNativeInterop.Defines;

public class JsRequest
{
    [JsonPropertyName("method")]
    public string Method { get; set; }

    [JsonPropertyName("params")]
    public JsonObject Params { get; set; }
}

public struct JsMessage
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("persistent")]
    public bool? Persistent { get; set; }

    [JsonPropertyName("request")]
    public JsRequest Request { get; set; }
}
