/*
 * Shared view model for the content dialogs. It holds the export folder path and a checkbox state,
 * both of which notify bindings through BindableBase.Set. It also offers a command that lets the
 * user choose the export folder and saves the choice to local settings.
 */
using Microsoft.UI.Xaml.Controls;
using System.Windows.Input;
using SubtitleTranscription.UIManager;
using System;
using Windows.Storage.Pickers;
using WinRT.Interop;
using SubtitleTranscription.Utils;

namespace SubtitleTranscription.DialogManager {
    public class ContentDialogViewModel : BindableBase {
        // 单例
        private static ContentDialogViewModel instance;
        private string exportPath;
        /// <summary>
        /// Cleared while the folder picker is open, so the command reports it cannot run again
        /// until the pick ends.
        /// </summary>
        private bool canExecute = true;
        private bool controlContentChecked;

        public static ContentDialogViewModel GetInstance() {
            if (instance == null)
                instance = new ContentDialogViewModel();
            return instance;
        }

        public string ExportPath {
            get {
                return exportPath;
            }
            set {
                Set(ref exportPath, value);
            }
        }

        public bool ControlContentChecked {
            get {
                return controlContentChecked;
            }
            set {
                Set(ref controlContentChecked, value);
            }
        }
        
        //点击按钮时触发的事件
        public ICommand OpenDirectoryCommand {
            // A new command is built on every read, but all of them share the canExecute field.
            get {
                return new ButtonCommand(
                    async(o) => {
                        canExecute = false;
                        FolderPicker folderPicker = new FolderPicker();
                        folderPicker.FileTypeFilter.Add("*");
                        // In a desktop WinUI app the picker must be tied to a window handle, here
                        // the content dialog window's.
                        InitializeWithWindow.Initialize(folderPicker, UIManager.UIManager.GetInstance().ContentDialogHandle);
                        var folder = await folderPicker.PickSingleFolderAsync();

                        // Cancelling the picker yields null, which leaves both the old path and
                        // the stored setting unchanged.
                        if (folder != null) {
                            ExportPath = folder.Path;
                            LocalSettingsHelper.ExportFilePath = exportPath;
                        }

                        canExecute = true;
                    },
                    o => canExecute
                );
            }
        }

        public ContentDialogViewModel() {
        }
    }
}
