/*
 * Enumerations for the caption view: SubtitleWorkState names the capture state being shown, and
 * SubtitleZoneType picks which text zones are displayed: original, translation or both.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SubtitleTranscription.Utils;

namespace SubtitleTranscription.UserControls {
    public enum SubtitleWorkState {
        kListening,//监听麦克风
        kSuspend,//暂停
        kWorking,//正在字幕转录
        kNetError,//网络不通
        kMicError,//麦克风状态不正确
    }

    public enum SubtitleZoneType {
        kOnlyShowOriginZone,//只显示原文UI
        kOnlyShowTranslationZone,//只显示译文UI
        kShowBotnZones,//同时显示原文和译文UI
    }
}
