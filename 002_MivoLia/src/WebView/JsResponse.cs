using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace MivoLia.WebView
{
    /// <summary>
    /// What is posted back to the page: the id of the call it answers, and the response, a
    /// JsResponseContext as JSON.
    /// </summary>
    public class JsResponse
    {
        [JsonPropertyName("id")]
        public long Id { get; set; }

        [JsonPropertyName("status")]
        public int Status { get; set; }

        [JsonPropertyName("response")]
        public object Response { get; set; }
    }

    public class JsResponseContext
    {
        [JsonPropertyName("code")]
        public long Code { get; set; }

        [JsonPropertyName("data")]
        public JsonObject Data { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// The module's set_login_cookies event: the account's cookies for the support chat page.
    /// </summary>
    public class JsCookieResponse
    {
        [JsonPropertyName("cuser_id")]
        public string CUserId { get; set; }

        [JsonPropertyName("service_token")]
        public string ServiceToken { get; set; }
    }
}
