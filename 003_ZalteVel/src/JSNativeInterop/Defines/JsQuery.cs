/*
 * Pairs a QueryMode with a JsMessage under JSON keys mode and data.
 */
using System.Text.Json.Serialization;

namespace ZalteVel.JSNativeInterop.Defines;

public struct JsQuery
{
    [JsonPropertyName("mode")]
    public QueryMode Mode { get; set; }

    [JsonPropertyName("data")]
    public JsMessage Data { get; set; }
}
