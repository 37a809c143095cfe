/*
 * Toast model for an earphone notification, typed as EarphoneType. It exposes bindable earphone
 * name, switch-target device name and status. ConnectCommand wraps the action passed in by the
 * caller.
 */
using CommunityToolkit.Mvvm.Input;
using PcControlCenter.Model.DeviceModels;
using System;
using System.Windows.Input;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Models.ToastModels
{
    public class EarphoneModel : ToastModel
    {
        public EarphoneModel(string earphoneName, Action connectAction) 
        {
            NotifyType = global::PcControlCenter.Helper.EnumDefinition.NotifyToastType.EarphoneType;
            EarphoneName = earphoneName;
            // RelayCommand rejects a null action with ArgumentNullException, so callers must pass
            // a real connect action.
            ConnectCommand = new RelayCommand(connectAction);
        }

        private string _earphoneName;
        public string EarphoneName
        {
            get => _earphoneName;
            set => SetProperty(ref _earphoneName, value);
        }

        private string _switchTargetDeviceName;
        public string SwitchTargetDeviceName
        {
            get => _switchTargetDeviceName;
            set => SetProperty(ref _switchTargetDeviceName, value);
        }

        private EarphoneStatus _earphoneStatus;
        public EarphoneStatus EarphoneStatus
        {
            get => _earphoneStatus;
            set => SetProperty(ref _earphoneStatus, value);
        }

        private ICommand _connectCommand ;
        /// <summary>
        /// The setter is public, so the command can be replaced after construction; bindings are
        /// notified of the change.
        /// </summary>
        public ICommand ConnectCommand
        {
            get => _connectCommand;
            set => SetProperty(ref _connectCommand, value);
        }
    }
}
