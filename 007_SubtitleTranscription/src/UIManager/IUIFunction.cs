using System;
using SubtitleTranscription.DialogManager;

namespace SubtitleTranscription.UIManager {
    public interface IUIFunction {
        void CaptureResumeMode();
        void CaptureSuspendMode();
        // Ui can get originTxt, translationTxt, segmentID from business
        public void NewDataArrived(string originTxt, string translationTxt, ref int segID);
        void ShowContentDialog(ContentDialogManager.ContentDialogType type, Action leftAction, Action rightAction, Action exitAction);
        // Dialogs that run no caller action, such as the export dialog
        void ShowContentDialog(ContentDialogManager.ContentDialogType type) => ShowContentDialog(type, null, null, null);
    }
}
