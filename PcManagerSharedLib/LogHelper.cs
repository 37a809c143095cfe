using NLog;
using System.Runtime.CompilerServices;

namespace PcManagerSharedLib
{
    /// <summary>
    /// Writes log lines through the NLog logger the host hands to Init; until then the logger has
    /// no configuration and writes nothing.
    /// </summary>
    public static class LogHelper
    {
        public static Logger LoggerInstance { get; private set; } = LogManager.GetLogger(nameof(LogHelper));

        public static void Init(Logger logger)
        {
            LoggerInstance = logger;
        }

        public static void Debug(string tag, string message, [CallerMemberName] string method = "", [CallerLineNumber] int line = 0)
        {
            LoggerInstance.Debug(Format(tag, message, method, line));
        }

        public static void Info(string tag, string message, [CallerMemberName] string method = "", [CallerLineNumber] int line = 0)
        {
            LoggerInstance.Info(Format(tag, message, method, line));
        }

        public static void Warn(string tag, string message, [CallerMemberName] string method = "", [CallerLineNumber] int line = 0)
        {
            LoggerInstance.Warn(Format(tag, message, method, line));
        }

        public static void Error(string tag, string message, [CallerMemberName] string method = "", [CallerLineNumber] int line = 0)
        {
            LoggerInstance.Error(Format(tag, message, method, line));
        }

        private static string Format(string tag, string message, string method, int line)
        {
            return $"[{tag}] {method}:{line} {message}";
        }
    }
}
