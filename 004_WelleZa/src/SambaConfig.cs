/*
 * Plain data classes bind a JSON configuration for a Samba server: one global section plus shares
 * keyed by name, each property tied to a fixed JSON key. The context at the end lists these and
 * the other JSON types so System.Text.Json can generate their serializers at build time.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace WelleZa;

public class GlobalConfig
{
    [JsonPropertyName("ip")]
    public string Ip { get; set; }
    [JsonPropertyName("exec")]
    public string Exec { get; set; }
    [JsonPropertyName("args")]
    public string Args { get; set; }
    [JsonPropertyName("port")]
    public int Port { get; set; }
    [JsonPropertyName("password")]
    public string Password { get; set; }

    [JsonPropertyName("shared_paths")]
    public List<string> SharedPaths { get; set; }

    [JsonPropertyName("idle")]
    public int Idle { get; set; }
}

public class ShareConfig
{
    [JsonPropertyName("path")]
    public string Path { get; set; }
    /// <summary>
    /// These share options are strings, so the JSON must hold string values; a JSON true or false
    /// here makes deserialization throw.
    /// </summary>
    [JsonPropertyName("browseable")]
    public string Browseable { get; set; }
    [JsonPropertyName("read only")]
    public string ReadOnly { get; set; }
    [JsonPropertyName("guest ok")]
    public string GuestOk { get; set; }
    [JsonPropertyName("media_rw")]
    public string MediaRw { get; set; }
}

public class SambaConfig
{
    [JsonPropertyName("global")]
    public GlobalConfig Global { get; set; }

    /// <summary>
    /// Keys come from the JSON object's property names and serve as the share names.
    /// </summary>
    [JsonPropertyName("shares")]
    public Dictionary<string, ShareConfig> Shareds { get; set; }
}

// https://learn.microsoft.com/en-us/dotnet/standard/serialization/system-text-json/source-generation
[JsonSerializable(typeof(GlobalConfig))]
[JsonSerializable(typeof(ShareConfig))]
[JsonSerializable(typeof(SambaConfig))]
[JsonSerializable(typeof(int))]
[JsonSerializable(typeof(SambaServiceStatus))]
[JsonSerializable(typeof(JsonRpcRequest))]
[JsonSerializable(typeof(JsonRpcResponse))]
public partial class SambaJsonContext : JsonSerializerContext
{
    
}
