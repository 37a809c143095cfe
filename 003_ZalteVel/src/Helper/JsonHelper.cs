/*
 * Builds the indented JSON replies sent back to the JS side and reads string arguments out of JS
 * request parameters. The two shorter overloads supply an empty data object, code 0 and an empty
 * message, then delegate to the full overload.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using ZalteVel.JSNativeInterop.Defines;

namespace ZalteVel.Helper
{
    static class JsonHelper
    {
        private static readonly JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions()
        {
            WriteIndented = true
        };
        public static string GenerateJsResponseJsonText(long id, int status = 0)
        {
            return GenerateJsResponseJsonText(id, new JsonObject(), 0, string.Empty, status);
        }
        
        public static string GenerateJsResponseJsonText(long id, JsonObject data, int status = 0)
        {
            return GenerateJsResponseJsonText(id, data, 0, string.Empty, status);
        }

        public static string GenerateJsResponseJsonText(long id, JsonObject data, int code, string message, int status = 0)
        {
            var obj = new JsResponse()
            {
                Id = id,
                Status = (int)status,
                Response = new JsResponseContext()
                {
                    Code = code,
                    Data = data,
                    Message = message
                }
            };
            
            // For id 7 and no data the text holds id 7, status 0 and a response object with code
            // 0, data {} and message "", spread over indented lines.
            return JsonSerializer.Serialize(obj, jsonSerializerOptions);
        }

        public static string GetStringByKey(JsonObject params_, string key)
        {
            if (params_ == null)
            {
                return string.Empty;
            }

            params_.TryGetPropertyValue(key, out var node);
            var value = node as JsonValue;
            // A missing key, a JSON null, a number or an object all end here as an empty string,
            // so callers can't tell an absent value from an empty one.
            if (value == null || value.GetValueKind() != JsonValueKind.String)
            {
                return string.Empty;
            }

            if (!value.TryGetValue(out string? valueString) || valueString == null)
            {
                return string.Empty;
            }

            return valueString;
        }
    }
}
