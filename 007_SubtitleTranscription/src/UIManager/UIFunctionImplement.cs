/*
 * Implements the IUIFunction callbacks by marshalling capture-state changes, new transcription
 * text and dialog requests onto the UI thread through the dispatcher queue held by the UIManager
 * singleton. View-model updates are enqueued and skipped without notice when no dispatcher queue
 * has been set. Only dialog display falls back to a direct call in that case. Enqueued work runs
 * later, and the TryEnqueue result is ignored, so callers get no confirmation that it ran.
 */
using System;
using SubtitleTranscription.Utils;
using Microsoft.UI.Dispatching;
using SubtitleTranscription.DialogManager;
using CommunityToolkit.Mvvm.Messaging;
using static SubtitleTranscription.DialogManager.ContentDialogManager;
using SubtitleTranscription.UserControls;

namespace SubtitleTranscription.UIManager
{
    internal class UIFunctionImplement : IUIFunction
    {
        private string tag = "UIFunctionImplement";

        public void CaptureResumeMode()
        {
            LogHelper.Info(tag, "CaptureResumeMode", "CaptureResumeMode");
            UIManager.GetInstance().UIDispatcherQueue?.TryEnqueue(() =>
            {
                MainViewModel.GetInstance().WorkState = SubtitleWorkState.kListening;
            });
        }

        public void CaptureSuspendMode()
        {
            LogHelper.Info(tag, "CaptureSuspendMode", "CaptureSuspendMode");
            UIManager.GetInstance().UIDispatcherQueue?.TryEnqueue(() =>
            {
                MainViewModel.GetInstance().SegID = -1;
            });
        }

        public void NewDataArrived(string originTxt, string translationTxt, ref int segID)
        {
            // A lambda cannot capture a ref parameter, so the value is copied into a local first.
            // The queued update uses the value at call time and ignores later writes through the
            // ref.
            int tmpSegID = segID;
            UIManager.GetInstance().UIDispatcherQueue?.TryEnqueue(() =>
            {
                // SegID is set before the texts, so the view model already holds the new segment
                // id when each text setter runs.
                MainViewModel.GetInstance().SegID = tmpSegID;
                MainViewModel.GetInstance().SetNewOriginalTxt(originTxt);
                MainViewModel.GetInstance().SetNewTranslationTxt(translationTxt);
            });
        }

        public void ShowContentDialog(ContentDialogType type, Action leftAction, Action rightAction, Action exitAction)
        {
            LogHelper.Info(tag, $"ShowContentDialogAsync,ContentDialogType:{type}", "ShowContentDialog");
            if (UIManager.GetInstance().UIDispatcherQueue != null)
            {
                UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                {
                    ContentDialogManager.GetInstance().ShowContentDialog(type, leftAction, rightAction, exitAction);
                });
            }
            else
            {
                // Without a dispatcher queue the dialog is shown on the calling thread. Any
                // exception from that call is logged and swallowed here, while the enqueued path
                // above catches nothing.
                try
                {
                    ContentDialogManager.GetInstance().ShowContentDialog(type, leftAction, rightAction, exitAction);
                }
                catch (Exception e)
                {
                    LogHelper.Error(tag, "ShowContentDialog error:" + e.Message, "ShowContentDialog");
                }
            }
        }
    }
}
