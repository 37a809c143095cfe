using NLog;
using NLog.Config;
using NLog.Targets;
using PcManagerSharedLib;
using Xunit;

namespace Tests.PcManagerSharedLib
{
    public class SharedLibTests
    {
        [Fact]
        public void Utf8BytesBecomeTextAndTextStays()
        {
            string bytesAsChars = System.Text.Encoding.Latin1.GetString(System.Text.Encoding.UTF8.GetBytes("会议 ok"));
            Assert.Equal("会议 ok", StringConverter.Utf8ToUtf16(bytesAsChars));
            Assert.Equal("会议 ok", StringConverter.Utf8ToUtf16("会议 ok"));
        }

        [Fact]
        public void LogLinesCarryTagMethodAndLine()
        {
            var target = new MemoryTarget { Layout = "${level} ${message}" };
            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, target);
            var factory = new LogFactory { Configuration = config };

            LogHelper.Init(factory.GetLogger("test"));
            LogHelper.Debug(LogConsts.ControlCenter, "opened", "OnNavigatedTo", 76);
            LogHelper.Error("tag", "failed");

            // other tests log through the same static helper at the same time
            Assert.Contains("Debug [PcControlCenter] OnNavigatedTo:76 opened", target.Logs);
            Assert.Contains(target.Logs, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"^Error \[tag\] LogLinesCarryTagMethodAndLine:\d+ failed$"));
        }
    }
}
