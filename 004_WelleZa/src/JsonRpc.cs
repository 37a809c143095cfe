using System.Text.Json;
using System.Text.Json.Serialization;

namespace WelleZa;

/// <summary>
/// Whether the Samba service runs, and the ip and port it serves on (see <see cref="GlobalConfig"/>).
/// </summary>
public class SambaServiceStatus
{
    [JsonPropertyName("running")]
    public bool Running { get; set; }
    [JsonPropertyName("ip")]
    public string Ip { get; set; }
    [JsonPropertyName("port")]
    public int Port { get; set; }
}

/// <summary>
/// JSON-RPC 2.0 request envelope.
/// </summary>
public class JsonRpcRequest
{
    [JsonPropertyName("jsonrpc")]
    public string JsonRpc { get; set; } = "2.0";
    [JsonPropertyName("method")]
    public string Method { get; set; }
    [JsonPropertyName("params")]
    public JsonElement? Params { get; set; }
    [JsonPropertyName("id")]
    public int Id { get; set; }
}

/// <summary>
/// JSON-RPC 2.0 response envelope: either result or error is set.
/// </summary>
public class JsonRpcResponse
{
    [JsonPropertyName("jsonrpc")]
    public string JsonRpc { get; set; } = "2.0";
    [JsonPropertyName("result")]
    public JsonElement? Result { get; set; }
    [JsonPropertyName("error")]
    public JsonElement? Error { get; set; }
    [JsonPropertyName("id")]
    public int Id { get; set; }
}
