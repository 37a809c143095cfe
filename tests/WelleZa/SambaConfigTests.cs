/*
 * Checks that SambaConfig, read through the source-generated SambaJsonContext, maps its JSON keys
 * to properties. These include keys with spaces, such as "read only" and "guest ok". It also
 * checks that serializing gives back the same document, and that absent keys become null or zero.
 */
using System.Text.Json;
using WelleZa;
using Xunit;

namespace Tests.WelleZa
{
    public class SambaConfigTests
    {
        /// <summary>
        /// The two shares take opposite yes/no values for each flag, so a property bound to the
        /// wrong key would show in the asserts.
        /// </summary>
        private const string Config = @"{
  ""global"": { ""ip"": ""127.0.0.1"", ""exec"": ""smbd"", ""args"": ""-F"", ""port"": 4450, ""password"": ""pw"", ""shared_paths"": [""/data/a"", ""/data/b""], ""idle"": 300 },
  ""shares"": {
    ""docs"": { ""path"": ""/data/a"", ""browseable"": ""yes"", ""read only"": ""no"", ""guest ok"": ""yes"", ""media_rw"": ""no"" },
    ""photos"": { ""path"": ""/data/b"", ""browseable"": ""no"", ""read only"": ""yes"", ""guest ok"": ""no"", ""media_rw"": ""yes"" }
  }
}";

        [Fact]
        public void ConfigIsReadAndWrittenBackEqual()
        {
            SambaConfig config = JsonSerializer.Deserialize(Config, SambaJsonContext.Default.SambaConfig);

            Assert.Equal(4450, config.Global.Port);
            Assert.Equal(new[] { "/data/a", "/data/b" }, config.Global.SharedPaths);
            Assert.Equal("no", config.Shareds["docs"].ReadOnly);
            Assert.Equal("yes", config.Shareds["docs"].GuestOk);
            Assert.Equal("yes", config.Shareds["photos"].ReadOnly);

            string written = JsonSerializer.Serialize(config, SambaJsonContext.Default.SambaConfig);
            // The spaced key name must come out intact when writing, not only be understood when
            // reading.
            Assert.Contains("\"read only\":\"yes\"", written);
            // DeepEquals compares values rather than text, so whitespace does not count, but any
            // key dropped, renamed or added makes it fail.
            Assert.True(JsonElement.DeepEquals(JsonDocument.Parse(Config).RootElement, JsonDocument.Parse(written).RootElement));
        }

        [Fact]
        public void MissingKeysLeaveSharedPathsNullAndNumbersZero()
        {
            // Only global.ip is present, so the arrays and objects fall back to null and the
            // numbers to 0.
            SambaConfig config = JsonSerializer.Deserialize(@"{ ""global"": { ""ip"": ""127.0.0.1"" } }", SambaJsonContext.Default.SambaConfig);

            Assert.Null(config.Global.SharedPaths);
            Assert.Equal(0, config.Global.Port);
            Assert.Equal(0, config.Global.Idle);
            Assert.Null(config.Shareds);
        }
    }
}
