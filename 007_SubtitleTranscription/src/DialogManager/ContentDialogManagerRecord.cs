using System.Threading.Tasks;

namespace SubtitleTranscription.DialogManager {
    public partial class ContentDialogManager {
        /// <summary>
        /// Drops the record of the dialog shown for this type. Unless keepWindow is set, that dialog
        /// is closed too, without running its exit action; a dialog closing itself passes true.
        /// </summary>
        public Task ClearDialogRecord(ContentDialogType type, bool keepWindow = false) {
            if (dialogRecord.Remove(type, out ContentDialogContainer dialog) && !keepWindow) {
                dialog.SetExitActionInvalidate();
                dialog.Close();
            }
            return Task.CompletedTask;
        }
    }
}
