/*
 * Keeps one shared manager that opens content dialogs by type and tracks the open ones in a static
 * dictionary. ShowContentDialog first keeps the main export dialog and the exit notice from being
 * recorded together. It then either raises an already recorded dialog to the top or builds and
 * activates a new container. Entries enter the record only through AddDialogRecord;
 * ShowContentDialog itself never adds one.
 */
using System;
using System.Collections.Generic;
using SubtitleTranscription.Utils;
using static PInvoke.User32;

namespace SubtitleTranscription.DialogManager {
    public partial class ContentDialogManager {
        // 单例
        private static ContentDialogManager instance;

        public enum ContentDialogType {
            SubtitleExportMain,
            SubtitleExporting,
            SubtitleExportFail,
            SubtitleExportSuccess,
            MicroPhoneWarning,
            NetworkWarning,
            ExitingNotice,
            MiLoginInfo,
            MiLoginFailed,
            MiLoginFailedCauseNet
        }

        /// <summary>
        /// Static, yet created in the private constructor, so it exists only after GetInstance has
        /// run once; it holds at most one container per type.
        /// </summary>
        private static Dictionary<ContentDialogType, ContentDialogContainer> dialogRecord;

        public static ContentDialogManager GetInstance() {
            if (instance == null)
                instance = new ContentDialogManager();
            return instance;
        }

        private ContentDialogManager() {
            dialogRecord = new Dictionary<ContentDialogType, ContentDialogContainer>();
        }

        public void ShowContentDialog(ContentDialogType type, Action leftAction, Action rightAction, Action exitAction) {
            // The export main dialog and the exit notice exclude each other: opening one clears
            // the other's record first.
            switch (type) {
                case ContentDialogType.SubtitleExportMain:
                    ClearDialogRecord(ContentDialogType.ExitingNotice, true);
                    break;
                case ContentDialogType.ExitingNotice:
                    ClearDialogRecord(ContentDialogType.SubtitleExportMain, true);
                    break;
                default:
                    break;
            }

            if (dialogRecord.ContainsKey(type)) {
                LogHelper.Info("ContentDialogManager", $"Cannot ShowContentDialogAsync{type} casuse show already.");
                // Raises the existing window above all others without moving or resizing it, so a
                // repeated request does not open a second copy.
                SetWindowPos(dialogRecord[type].GetCurHandle(), SpecialWindowHandles.HWND_TOPMOST, 0, 0, 0, 0,
                    SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_SHOWWINDOW);
                return;
            }

            LogHelper.Info("ContentDialogManager", $"ShowContentDialogAsync{type}");
            ContentDialogContainer dialog = new ContentDialogContainer(type, leftAction, rightAction, exitAction);
            dialog.Activate();
        }

        /// <summary>
        /// A second container for a type already present is ignored; the first one stays recorded.
        /// </summary>
        public void AddDialogRecord(ContentDialogType type, ContentDialogContainer container) {
            if (!dialogRecord.ContainsKey(type))
                dialogRecord.Add(type, container);
        }
    }
}
