/*
 * Holds one DeviceModel for binding and raises a change notification when Model is set to a value
 * not equal to the current one.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.ViewModels
{
    public class DeviceOperationViewModel : ObservableObject
    {
        private DeviceModel _model;
        public DeviceModel Model
        {
            get => _model;
            set
            {
                SetProperty(ref _model, value);
            }
        }
    }
}
