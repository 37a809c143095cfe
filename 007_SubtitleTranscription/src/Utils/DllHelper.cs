/*
 * Declares the managed side of the native subtitle library. It holds enums whose numeric values
 * must match the library's, the callback delegate types, and the exported functions for account
 * login, capture control, language and translation switches, export, and callback registration.
 * BusinessImplement stores its handlers in the static delegate fields here and passes those same
 * instances to the Reg and UnReg functions.
 */
using System;
using System.Runtime.InteropServices;

namespace SubtitleTranscription.Utils
{
    public class DllHelper
    {
        #region enum
        public enum FuncType
        {
            MicCapture = 0,
            SpeakerCapture,
            MixCapture,
        }
        /// <summary>
        /// These values are distinct powers of two (1, 2, 4, 8), unlike the zero-based sequential
        /// enums around them.
        /// </summary>
        public enum ExportResult
        {
            kSuccess = 1,
            kFailed = 2,
            kNoNewData = 4,
            kCancel = 8,
        };

        /// <summary>
        /// The implicit values run from 0 to 6 in declaration order, so inserting or reordering
        /// members changes which native event code each one maps to.
        /// </summary>
        public enum BusinessEventType
        {
            //通知主线程静音处理(数据为语音丢失导致静音发出通知)
            kSuspendWork,
            //通知继续工作
            kResumeWork,
            kAuthTokenGet,
            kAccountLogout,
            kNeedAccountLogin,
            kAccountLoginFailed,
            kAccountLoginReject
        }
        public enum AivsEventType
        {
            kEmptyDataTimeout,
            kRefreshAutoToken,
        }
        public enum LanguageType
        {
            //中文
            kZhcn,
            //英文
            kEnus,
        }
        #endregion

        #region callback
        /// <summary>
        /// Native code calls this with UTF-16 text pointers, which BusinessImplement reads with
        /// Marshal.PtrToStringUni. segId is passed by reference, so the handler can write back to
        /// the caller's value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ArriveNewData(IntPtr originTxt, IntPtr translationTxt, ref int segId, IntPtr context);
        /// <summary>
        /// Native code keeps only a function pointer, so these static fields keep the delegates
        /// reachable. If one were collected while still registered, the next callback would call
        /// freed code.
        /// </summary>
        public static ArriveNewData OnArriveNewDataDelegate;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void AivsEventInvoke(AivsEventType type, IntPtr context);
        public static AivsEventInvoke OnAivsEventInvokeDelegate;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void BusinessEventInvoke(BusinessEventType type, IntPtr context);
        public static BusinessEventInvoke OnBusinessEventInvokeDelegate;
        #endregion

        #region io
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void TryGetAccount();

        [DllImport("LibSubtitleBusiness.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void TryLoginAccountWithParam(
            [MarshalAs(UnmanagedType.LPWStr)]string loginCloudParam);

        /// <summary>
        /// The return value is marshaled as a one-byte bool, matching a C++ bool rather than a
        /// four-byte BOOL.
        /// </summary>
        [DllImport("LibSubtitleBusiness.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool StartWork(FuncType type);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void StopWork();
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void ResumeWork();
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void SuspendWork();

        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void PostSwitchAudioSource(FuncType type);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void PostSwitchLangu(LanguageType type);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void PostSwitchTranslationChecked(bool flag);
        /// <summary>
        /// destDir is passed as a UTF-16 string, and destFile is a raw pointer handed to the
        /// library unchanged.
        /// </summary>
        [DllImport("LibSubtitleBusiness.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern ExportResult ExportSubtitleFile([MarshalAs(UnmanagedType.LPWStr)] string destDir,
            bool exportAudio, System.IntPtr destFile);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void CancelExportSubtitleFile();
        [DllImport("LibSubtitleBusiness.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool CanExportSubtitleFile();

        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void RegSubtitleDataArrivedCallback(ArriveNewData callback, IntPtr context);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void UnRegSubtitleDataArrivedCallback(ArriveNewData callback);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void RegSubtitleAivsEventCallback(AivsEventInvoke callback, IntPtr context);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void UnRegSubtitleAivsEventCallback(AivsEventInvoke callback);

        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void RegBusinessEventCallback(BusinessEventInvoke callback, IntPtr context);
        [DllImport("LibSubtitleBusiness.dll")]
        public static extern void UnRegBusinessEventCallback(BusinessEventInvoke callback);
        #endregion
    }
}
