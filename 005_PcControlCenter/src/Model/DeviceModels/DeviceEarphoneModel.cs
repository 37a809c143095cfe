/*
 * Observable state for a paired earphone: bud and case battery levels, charging flags, sound mode,
 * volume, connection state, error code and picture path, mostly raised through SetProperty so
 * bindings refresh. Auto-flow support and enablement are read from the native
 * EarphoneBusinessWrapper singleton on each get, keyed by IdHash parsed as an int. IdHash must
 * therefore hold a decimal number before those properties are touched. Some setters also announce
 * derived properties, so ConnectStateAndSameAccountDevice and DevicePicture are re-read when their
 * inputs change.
 */
using SolleRa;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using System;
using System.IO;
using System.Text.Json;
using Windows.UI.Composition;

namespace PcControlCenter.Model.DeviceModels
{
    public class DeviceEarphoneModel : DeviceModel
    {
        private double _leftBatteryPercent;
        private double _rightBatteryPercent;
        private double _boxBatteryPercent;
        private EarphoneModeWrapper _soundMode;
        private bool _sameAccountDevice;
        private ConnectStateWrapper _conncetState;
        private string _connectStateAndSameAccountDevice;
        private string _devicePicture;
        private int _volume;
        private long _remoteAddress;
        private EarphoneError _errorCode;
        private bool _leftBatteryCharging;
        private bool _rightBatteryCharging;
        private bool _boxBatteryCharging;
        private EarphoneSupport _supportMode;
        public EarphoneSupport SupportMode
        {
            get => _supportMode; set
            {
                SetProperty(ref _supportMode, value);
            }
        }

        /// <summary>
        /// Queried from the native side on every read. int.Parse throws FormatException when IdHash
        /// is empty, as it is after the parameterless constructor.
        /// </summary>
        public bool IsSupportAutoFlow
        {
            get => SolleRa.EarphoneBusinessWrapper.GetInstance().IsSupportAutoFlowPod(int.Parse(IdHash));
        }

        private bool _isEnableAutoFlow;
        public bool IsEnableAutoFlow
        {
            get
            {
                // Each read overwrites the cached field with the native value; the setter compares
                // against whatever this field last held.
                _isEnableAutoFlow = SolleRa.EarphoneBusinessWrapper.GetInstance().IsEnableAutoFlow(int.Parse(IdHash));
                return _isEnableAutoFlow;
            }
            set
            {
                // Only a real change is pushed to the native wrapper and announced, so rebinding
                // the same value makes no native call.
                if (value != _isEnableAutoFlow)
                {
                    _isEnableAutoFlow = value;
                    SolleRa.EarphoneBusinessWrapper.GetInstance().EnableAutoFlow(int.Parse(IdHash), value);
                    OnPropertyChanged(nameof(IsEnableAutoFlow));
                }
            }
        }

        public double LeftBatteryPercent
        {
            get => _leftBatteryPercent; set
            {
                SetProperty(ref _leftBatteryPercent, value);
            }
        }

        public double RightBatteryPercent
        {
            get => _rightBatteryPercent;
            set { SetProperty(ref _rightBatteryPercent, value); }
        }

        public double BoxBatteryPercent
        {
            get => _boxBatteryPercent;
            set { SetProperty(ref _boxBatteryPercent, value); }
        }

        public EarphoneModeWrapper SoundMode
        {
            get => _soundMode;
            set { SetProperty(ref _soundMode, value); }
        }

        public bool SameAccountDevice
        {
            get => _sameAccountDevice;
            set
            {
                SetProperty(ref _sameAccountDevice, value);
                // SetProperty announces only SameAccountDevice, so the combined string is raised
                // separately for its bindings to re-read.
                OnPropertyChanged(nameof(ConnectStateAndSameAccountDevice));
            }
        }

        public ConnectStateWrapper ConnectState
        {
            get => _conncetState; set
            {
                SetProperty(ref _conncetState, value);
                // After storing the state, both the combined string and DevicePicture are
                // announced so their bindings re-read when the connection changes.
                OnPropertyChanged(nameof(ConnectStateAndSameAccountDevice));
                OnPropertyChanged(nameof(DevicePicture));
            }
        }

        public string ConnectStateAndSameAccountDevice
        {
            get
            {
                // Built fresh from the two fields on every read, e.g. a state whose ToString is S
                // with same-account true gives "S;true". A value stored through the setter is
                // overwritten on the next read.
                _connectStateAndSameAccountDevice = $"{_conncetState};{_sameAccountDevice.ToString().ToLower()}";
                return _connectStateAndSameAccountDevice;
            }
            set
            {
                SetProperty(ref _connectStateAndSameAccountDevice, value);
            }
        }

        public string DevicePicture
        {
            get
            {
                // The stored path is resolved against the application base directory, e.g. "a.png"
                // becomes BaseDirectory joined with a.png. Path.Combine returns an absolute stored
                // path unchanged, and null stays null.
                return _devicePicture == null ? null : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _devicePicture);
            }
            set
            {
                SetProperty(ref _devicePicture, value);
            }
        }

        public int Volume
        {
            get => _volume;
            set
            {
                SetProperty(ref _volume, value);
            }
        }
        public long RemoteAddress
        {
            get => _remoteAddress;
            set
            {
                SetProperty(ref _remoteAddress, value);
            }
        }

        /// <summary>
        /// 耳机设备错误码
        /// </summary>
        public EarphoneError ErrorCode
        {
            get { return _errorCode; }
            set
            {
                // Assigned and announced unconditionally, unlike the SetProperty setters, so
                // setting the same code again still raises ErrorCode.
                this._errorCode = value;
                OnPropertyChanged(nameof(ErrorCode));
            }
        }

        public bool LeftBatteryCharging
        {
            get => _leftBatteryCharging;
            set
            {
                SetProperty(ref _leftBatteryCharging, value);
            }
        }
        public bool RightBatteryCharging
        {
            get => _rightBatteryCharging;
            set
            {
                SetProperty(ref _rightBatteryCharging, value);
            }
        }
        public bool BoxBatteryCharging
        {
            get => _boxBatteryCharging;
            set
            {
                SetProperty(ref _boxBatteryCharging, value);
            }
        }
        public string Mac { get; internal set; }

        /// <summary>
        /// Leaves IdHash, name and description empty, battery 0 and the percentage hidden; the
        /// auto-flow properties cannot parse the empty IdHash.
        /// </summary>
        public DeviceEarphoneModel()
            : this(string.Empty, string.Empty, string.Empty, 0, false)
        {
        }
        public DeviceEarphoneModel(string idHash, string name, string description, double batteryPercent, bool showBatteryPercent)
            : base(idHash, DeviceType.Earphone, name, description, new Uri("ms-appx:///PcControlCenter/Assets/Images/Device/earphone.png"), batteryPercent, showBatteryPercent)
        {

        }

        /// <summary>
        /// Raises change notification for any property name, so bindings can re-read getters such
        /// as IsEnableAutoFlow that query the native wrapper.
        /// </summary>
        public void UpdateProperty(string name)
        {
            OnPropertyChanged(name);
        }
    }
}
