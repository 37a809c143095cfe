/*
 * Static wrapper around the single NLog logger set by Init. Every method puts the tag and a hyphen
 * in front of the message, so Info("BusinessImplement", "CaptureStop") logs
 * "BusinessImplement-CaptureStop".
 */
using NLog;
using System.Runtime.CompilerServices;

namespace SubtitleTranscription.Utils
{
    public static class LogHelper
    {
        private static NLog.Logger _logger;
        public static NLog.Logger LoggerInstance
        {
            get
            {
                return _logger;
            }
        }
        public static void Init(NLog.Logger logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// member and line are filled in at the call site through the caller-info attributes, but
        /// these methods don't put them in the logged text.
        /// </summary>
        public static void Error(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            // Before Init runs, _logger is null, and the null-conditional call drops the message
            // instead of throwing.
            _logger?.Error(tag + "-" + message);
        }
        public static void Fatal(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            _logger?.Fatal(tag + "-" + message);
        }
        public static void Warn(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            _logger?.Warn(tag + "-" + message);
        }
        public static void Debug(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            _logger?.Debug(tag + "-" + message);
        }
        public static void Info(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            _logger?.Info(tag + "-" + message);
        }
        public static void Trace(string tag, string message, [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            _logger?.Trace(tag + "-" + message);
        }
    }
}
