using NLog;
using System.Runtime.CompilerServices;

namespace ZalteVelSharedLib
{
    /// <summary>
    /// Writes log lines through the NLog logger the program hands to Init; until then the logger has
    /// no configuration and writes nothing.
    /// </summary>
    public static class LogHelper
    {
        public static Logger LoggerInstance { get; private set; } = LogManager.GetLogger(nameof(LogHelper));

        public static void Init(Logger logger)
        {
            LoggerInstance = logger;
        }

        public static void Debug(string tag, string message, [CallerMemberName] string method = "")
        {
            LoggerInstance.Debug($"[{tag}] {method} {message}");
        }

        public static void Info(string tag, string message, [CallerMemberName] string method = "")
        {
            LoggerInstance.Info($"[{tag}] {method} {message}");
        }

        public static void Warn(string tag, string message, [CallerMemberName] string method = "")
        {
            LoggerInstance.Warn($"[{tag}] {method} {message}");
        }

        public static void Error(string tag, string message, [CallerMemberName] string method = "")
        {
            LoggerInstance.Error($"[{tag}] {method} {message}");
        }
    }
}
