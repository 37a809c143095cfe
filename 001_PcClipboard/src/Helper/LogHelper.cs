using System;
using System.IO;
using System.Runtime.CompilerServices;
using NLog;

namespace PcClipboard.Helper
{
    /// <summary>
    /// Writes "tag-message" lines to %LocalAppData%\PcClipboard\Logs\PcClipboard.log.
    /// </summary>
    public static class LogHelper
    {
        private static readonly Logger _logger = CreateLogger();

        private static Logger CreateLogger()
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PcClipboard", "Logs", "PcClipboard.log");
            var factory = new LogFactory();
            factory.Setup().LoadConfiguration(c => c.ForLogger().WriteToFile(file, "${longdate} ${level:uppercase=true} ${message}"));
            return factory.GetLogger("PcClipboard");
        }

        public static void Error(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0) => _logger.Error(tag + "-" + message);

        public static void Warn(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0) => _logger.Warn(tag + "-" + message);

        public static void Info(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0) => _logger.Info(tag + "-" + message);

        public static void Debug(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0) => _logger.Debug(tag + "-" + message);
    }
}
