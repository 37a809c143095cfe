/*
 * Builds a Miracast failure message from the device's failure type, once, at construction.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using System;

namespace PcControlCenter.ViewModels
{
    public class InfoDialogViewModel : ObservableObject
    {
        private string _message;
        private DeviceTVModel _device;

        public InfoDialogViewModel(DeviceTVModel device)
        {
            _device = device;
            // The key is the enum member name plus "/Text". A FailedType value with no named
            // member gives a null name, which yields just "/Text".
            _message = ResourcesHelper.Resources(Enum.GetName(typeof(MiracastFailedReasonWrapper), device.FailedType) + "/Text");
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }
    }
}
