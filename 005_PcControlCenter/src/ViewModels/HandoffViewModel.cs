/*
 * Supplies the title and body text for an app handoff install dialog. Setting DialogType picks
 * localized resource strings and fills in DeviceName and AppName. Those names must therefore be
 * set before the type, because changing them afterwards does not refresh the text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System.Windows.Input;

namespace PcControlCenter.ViewModels
{
    public class HandoffViewModel : ObservableObject
    {
        /// <summary>
        /// This is a plain property with no change notification. It is read only when DialogType
        /// changes.
        /// </summary>
        public string DeviceName { get; set; }
        public string AppName { get; set; }
        private string _title;
        public string Title
        {
            get =>
                _title;
            private set =>
            SetProperty(ref _title, value);
        }
        private string _content;
        public string Content
        {
            get =>
                _content; private set =>
            SetProperty(ref _content, value);
        }

        private HandoffDialogType _dialogType;
        public HandoffDialogType DialogType
        {
            get =>
                _dialogType;
            set
            {

                // Assigning the current value does nothing, so the text is not recomputed. Setting
                // the enum's default value first also does nothing, because the field starts with
                // that value.
                if (value != _dialogType)
                {
                    SetProperty(ref _dialogType, value);
                    OnDialogTypeChanged();
                }
            }
        }

        /// <summary>
        /// The commands have no behavior here. Their public setters let the owner supply the
        /// handlers.
        /// </summary>
        public ICommand CancleCommand { get; set; }
        public ICommand DownloadCommand { get; set; } 

        private void OnDialogTypeChanged()
        {
            switch (DialogType)
            {
                case HandoffDialogType.Normal:
                    Title = ResourcesHelper.Resources("InstallTitle/Text");
                    // The resource string is a format pattern, and AppName fills its first
                    // placeholder.
                    Content = string.Format(ResourcesHelper.Resources("InstallContent/Text"), AppName);
                    break;
                case HandoffDialogType.InstallYYB:
                    Title = ResourcesHelper.Resources("InstallTitle_yyb/Text");
                    // DeviceName fills the first placeholder and AppName the second.
                    Content = string.Format(ResourcesHelper.Resources("InstallContent_yyb/Text"), DeviceName, AppName);
                    break;
                case HandoffDialogType.Failed:
                    Title = ResourcesHelper.Resources("InstallTitle_fail/Text");
                    Content = string.Format(ResourcesHelper.Resources("InstallContent_fail/Text"), AppName);
                    break;
                // Other dialog types keep the previous title and content.
                default:
                    
                    break;
            }
        }
        

    }
}
