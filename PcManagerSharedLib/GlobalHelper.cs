using Microsoft.UI.Xaml.Controls;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace PcManagerSharedLib
{
    /// <summary>
    /// Process-wide state shared by the main program and the control center: flags set by one
    /// side and read by the other, the wait handles that pair a request with its reply, and the
    /// WM_COPYDATA ids sent to the search window.
    /// </summary>
    public class GlobalHelper
    {
        private static readonly Lazy<GlobalHelper> _instance = new(() => new GlobalHelper());

        public static GlobalHelper GetInstance()
        {
            return _instance.Value;
        }

        private string _pcModel;

        /// <summary>
        /// The PC's model code: the board product Windows records, until a caller sets the model
        /// the service reports.
        /// </summary>
        public string PcModel
        {
            get => _pcModel ??= ReadBaseBoardProduct();
            set => _pcModel = value;
        }

        public string ExePath { get; } = Environment.ProcessPath ?? "";

        // WPARAM ids of WM_COPYDATA sent to the search window (2 and 3 are its open/search ids).
        public static readonly int kCopyDataAiSearchSwitchMsgID = 4;
        public static readonly int kCopyDataAiIndexPathMsgID = 5;
        public static readonly int kCopyDataTimeOfCreateIndexMsgID = 6;
        public static readonly int kCopyDataSearchFileFolderMsgID = 7;

        public static string MivoLiaAppId = AppConsts.AppName;
        public static string PrivacyVersion = "1.0";
        public static long RegisterPrivacyStatusId;
        public static bool IsShowPrivacyContentDialog;
        public static bool FirstStart;
        public static bool IsScanDriver;
        public static string InitSmartShareJoinedString = "";
        public static bool IsVoiceprintRecordingPageShow;

        private static ContentDialog _otaContentDialog;
        private static ContentDialog _privacyContentDialog;
        public static ContentDialog OTAContentDialog => _otaContentDialog ??= new ContentDialog();
        public static ContentDialog PrivacyContentDialog => _privacyContentDialog ??= new ContentDialog();

        // Meeting assistant: settings read back from the service, and the result of each request.
        public static MicrophoneNoiseReductionType MicrophoneNoiseReductionType;
        public static bool IsSpeakerNoiseReduction;
        public static bool IsNoiseReduction;
        public static bool IsPortraitCenter;
        public static bool IsSubtitleTranscription;
        public static bool IsNotUiSetMicrophoneNoise;
        public static bool UpdateMicrophoneNoiseStatus;
        public static bool UpdateSpeakerNoiseStatus;
        public static bool IsSetMicrophoneNoiseSuccess;
        public static bool IsSetSpeakerNoiseSuccess;
        public static bool IsGetEnrollTrainDataSuccess;
        public static bool IsSetCancelEnrollSuccess;
        public static bool IsSetClearEnrollTrainDataSuccess;

        // Each is set when the reply of its request has arrived and its result flag is written.
        public static readonly AutoResetEvent WaitMicrophoneNoiseReduction = new(false);
        public static readonly AutoResetEvent WaitSpeakerNoiseReduction = new(false);
        public static readonly AutoResetEvent WaitPortraitCenter = new(false);
        public static readonly AutoResetEvent WaitGetEnrollTrainDataReduction = new(false);
        public static readonly AutoResetEvent WaitSetCancelEnrollReduction = new(false);
        public static readonly AutoResetEvent WaitSetClearEnrollTrainDataReduction = new(false);

        private const string XiaoaiAgentKey = "SOFTWARE\\TallaNia\\Update\\Clients\\XiaoaiAgent";

        /// <summary>
        /// The Xiaoai agent's install folder as its installer records it, or "" when absent.
        /// </summary>
        public static string GetSuperXiaoaiInstallPath()
        {
            try
            {
                using RegistryKey key = Registry.LocalMachine.OpenSubKey(XiaoaiAgentKey);
                return key?.GetValue("InstallPath") as string ?? "";
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, ex.Message);
                return "";
            }
        }

        public static bool IsSuperXiaoaiInstalled()
        {
            return File.Exists(Path.Combine(GetSuperXiaoaiInstallPath(), "XiaoaiAgent.exe"));
        }

        public static bool IsSuperXiaoaiVersion3OrAbove()
        {
            string exe = Path.Combine(GetSuperXiaoaiInstallPath(), "XiaoaiAgent.exe");
            return File.Exists(exe) && FileVersionInfo.GetVersionInfo(exe).FileMajorPart >= 3;
        }

        /// <summary>
        /// Super Xiaoai 3 or above brings its own search bar; otherwise the search window shipped
        /// in the program's Search folder; without it, the search is left to the Xiaoai agent.
        /// </summary>
        public static BratelixSearchType GetCurBratelixSearchType()
        {
            if (IsSuperXiaoaiVersion3OrAbove() && File.Exists(Path.Combine(GetSuperXiaoaiInstallPath(), "BratelixAISearchBar.exe")))
            {
                return BratelixSearchType.BratelixSearchType_SuperXiaoai;
            }
            if (File.Exists(Path.Combine(AppContext.BaseDirectory, "Search", "BratelixAISearch.exe")))
            {
                return BratelixSearchType.BratelixSearchType_Normal;
            }
            return BratelixSearchType.SBratelixSearchXiaoai;
        }

        private static string ReadBaseBoardProduct()
        {
            try
            {
                using RegistryKey key = Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\BIOS");
                return (key?.GetValue("BaseBoardProduct") as string ?? "").Trim();
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, ex.Message);
                return "";
            }
        }
    }
}
