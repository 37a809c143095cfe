/*
 * Contract for the subtitle business layer. It covers starting, restarting and stopping the work,
 * capture start, suspend, resume and stop, audio source and language setup, translation switching,
 * and a subtitle export that can be cancelled.
 */
using SubtitleTranscription.Utils;
using System;
using static SubtitleTranscription.Utils.DllHelper;

namespace SubtitleTranscription.WorkManager {
    public interface IBusiness {
        // 处理字幕的业务逻辑，具体的UI显示和停止条件由IUIFunction进行
        void StartSubtitleWork();
        void ReStartSubtitleWork();
        void StopSubtitleWork();
        bool CaptureStart(FuncType type);
        bool CaptureResume();
        bool CaptureSuspend();
        bool CaptureStop();
        bool AudioSourceSet(FuncType type);
        bool AudioLanguageSet(LanguageType type);
        ExportResult SubtitleExport(string destDir, bool exportAudio, IntPtr destFile);
        bool SubtitleTranslationSwitch(bool flag);
        void CancleSubtitleExport();
    }
}
