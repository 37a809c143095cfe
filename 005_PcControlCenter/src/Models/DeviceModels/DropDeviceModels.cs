/*
 * Holds one nearby device shown in the drop view, together with its list of transfer tasks. Most
 * properties raise change notification through ObservableObject.SetProperty so bound views
 * refresh. Rssi, Source, SendWay, IsOpenFilePopWindow and IsValidDevice are plain fields that
 * change silently. The constructor fills fields directly and derives the visibility flag and icon
 * from the device type and found_by_lyra_service. It also creates the empty task collection that
 * the task methods search, append to and trim by task id.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using Microsoft.UI.Xaml;
using static PcControlCenter.Helper.EnumDefinition;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PcControlCenter.Models.DeviceModels
{
    public class DropDeviceModels : ObservableObject
    {
        // 数据属性
        private uint _id;
        private DropDeviceType _type;
        private string _name;
        private string _icon;
        private int _rssi;
        private bool _busy;
        private bool _busyWithNoMe;
        private string _processTipText;
        private int _processValue;
        private string _stopTaskImage;
        private bool _supportVallevo;
        private DeviceSendingStateWrapper _sendState;
        private DeviceReceivingStateWrapper _recvState;
        private string _dropName;
        private ObservableCollection<DropTaskModel> _dropTasks;
        private DropDeviceStatus _dropDeviceStatus;
        private bool _itemMaskVisibility;
        private bool _openSendListPageButtonEnable;
        private ICommand _opentasklistCommand;
        private string _source;
        private string _sendWay = string.Empty;
        /// <summary>
        /// A device counts as valid until something clears this flag.
        /// </summary>
        private bool _isVaildDevice = true;
        private bool _isOpenFilePopWindow;

        private bool _foundByLyraService;
        private bool _foundBylyraBroadcast;

        /// <summary>
        /// Starts Collapsed; the constructor overwrites it from found_by_lyra_service.
        /// </summary>
        private Visibility _isShowDeviceVisibility = Visibility.Collapsed;
        /// <summary>
        /// This setter bypasses SetProperty, so a bound view does not refresh when Rssi changes
        /// after construction.
        /// </summary>
        public int Rssi { get => _rssi; set => _rssi = value; }

        public string Source { get => _source; set => _source = value; }

        public string SendWay { get => _sendWay; set => _sendWay = value; }

        public bool IsOpenFilePopWindow { get => _isOpenFilePopWindow; set => _isOpenFilePopWindow = value; }

        public bool IsValidDevice { get => _isVaildDevice; set => _isVaildDevice = value; }

        public bool BusyWithNoMe { get => _busyWithNoMe; set => SetProperty(ref _busyWithNoMe, value); }

        public bool FoundByLyraService { get => _foundByLyraService; set => SetProperty(ref _foundByLyraService, value); }

        public bool FoundBylyraBroadcast { get => _foundBylyraBroadcast; set => SetProperty(ref _foundBylyraBroadcast, value); }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }

        public uint ID
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public int ProcessValue
        {
            get => _processValue;
            set => SetProperty(ref _processValue, value);
        }

        public DropDeviceType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        public string DropName
        {
            get => _dropName;
            set => SetProperty(ref _dropName, value);
        }

        public bool Busy
        {
            get => _busy;
            set => SetProperty(ref _busy, value);
        }

        public bool SupportVallevo
        {
            get { return _supportVallevo; }
            set => SetProperty(ref _supportVallevo, value);
        }

        public bool OpenSendListPageButtonEnable
        {
            get { return _openSendListPageButtonEnable; }
            set => SetProperty(ref _openSendListPageButtonEnable, value);
        }

        public DeviceReceivingStateWrapper ReceiveState
        {
            get { return _recvState; }
            set => SetProperty(ref _recvState , value);
        }

        public DeviceSendingStateWrapper SendState
        {
            get { return _sendState; }
            set => SetProperty(ref _sendState, value);
        }

        public bool ItemMaskVisibility
        {
            get { return _itemMaskVisibility; }
            set => SetProperty(ref _itemMaskVisibility, value); 
        }

        public string StopTaskImageSource
        {
            get { return _stopTaskImage; }
            set => SetProperty(ref _stopTaskImage, value);
        }

        public string ProcessTipText
        {
            get { return _processTipText; }
            set => SetProperty(ref _processTipText, value);
        }

        public DropDeviceStatus CurDeviceStatus
        {
            get { return _dropDeviceStatus; }
            set => SetProperty(ref _dropDeviceStatus, value);
        }

        public Visibility IsShowDeviceVisibility
        {
            get { return _isShowDeviceVisibility; }
            set => SetProperty(ref _isShowDeviceVisibility, value);
        }

        /// <summary>
        /// Read-only: the constructor creates the collection once and nothing here replaces it, so
        /// views can bind to it and follow its own change events.
        /// </summary>
        public ObservableCollection<DropTaskModel> DropTasks => _dropTasks;

        public ICommand OpentasklistCommand
        {
            get => _opentasklistCommand;
            set => SetProperty(ref _opentasklistCommand, value);
        }

        public DropDeviceModels(uint id, DropDeviceType device_type, string name, int rssi, bool found_by_lyra_service, bool found_by_lyra_broadcast, bool busy, DeviceReceivingStateWrapper recv_state, DeviceSendingStateWrapper send_state)
        {
            // Backing fields are written directly, so no PropertyChanged events are raised for
            // them during construction.
            _id = id;
            _type = device_type;
            _name = name;
            _rssi = rssi;
            _busy = busy;
            _foundByLyraService = found_by_lyra_service;
            // Visibility mirrors found_by_lyra_service: true gives Visible, false gives Collapsed.
            _isShowDeviceVisibility = found_by_lyra_service ? Visibility.Visible : Visibility.Collapsed;
            _foundBylyraBroadcast = found_by_lyra_broadcast;
            _recvState = recv_state;
            _sendState = send_state;
            _processValue = 0;
            // Each listed device type picks a my_ icon variant when found_by_lyra_service is true
            // and a plain icon otherwise. For example, kPC with true gets my_lanviraPc.svg. Any
            // other type leaves the icon null.
            switch (device_type)
            {
                case DropDeviceType.kPad:
                    // The kPad branch writes the field, while the other branches go through the
                    // Icon setter. During construction no handler can be attached yet, so the
                    // stored value ends up the same either way.
                    _icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_lanviraPad.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPad.svg";
                    break;
                case DropDeviceType.kPC:
                    Icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_lanviraPc.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPc.svg";
                    break;
                case DropDeviceType.kPhone:
                    Icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_midropphone.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPhone.svg";
                    break;
                case DropDeviceType.kApplePC:
                    Icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_ApplePC.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/ApplePC.svg";
                    break;
                case DropDeviceType.kApplePad:
                    Icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_ApplePad.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/ApplePad.svg";
                    break;
                case DropDeviceType.kApplePhone:
                    Icon = found_by_lyra_service ? "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_ApplePhone.svg" : "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/ApplePhone.svg";
                    break;
            }
            // The collection is created last; every task method below relies on it being non-null.
            _dropTasks = new ObservableCollection<DropTaskModel>();
        }

        public void ClearAllTask()
        {
            // ObservableCollection.Clear raises a single Reset notification rather than one
            // removal per task.
            _dropTasks.Clear();
        }

        /// <summary>
        /// Removes only the first task whose TaskId matches; an unknown id changes nothing.
        /// Breaking right after RemoveAt also avoids skipping the element that shifts into index i.
        /// </summary>
        public void RemoveTask(uint id)
        {
            for (int i = 0; i <_dropTasks.Count; ++i)
            {
                if (_dropTasks[i].TaskId == id)
                {
                    _dropTasks.RemoveAt(i);
                    break;
                }
            }
        }

        public void AppendTask(DropTaskModel task)
        {
            // There is no duplicate check. Appending a second task with an existing TaskId leaves
            // two entries, and GetTaskByID and RemoveTask then act on the earlier one.
            _dropTasks.Add(task);
        }

        /// <summary>
        /// Linear search that returns the first task with a matching TaskId, or null when none
        /// matches, so callers must check for null.
        /// </summary>
        public DropTaskModel GetTaskByID(uint id)
        {
            DropTaskModel result = null;
            foreach(DropTaskModel taskmodel in _dropTasks)
            {
                if(taskmodel.TaskId==id)
                {
                    result = taskmodel;
                    break;
                }
            }
            return result;
        }
    }
}
