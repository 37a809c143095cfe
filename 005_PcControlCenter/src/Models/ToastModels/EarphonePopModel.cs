/*
 * Popup toast for one earphone that reacts to its device's connection state. Assigning
 * CurrentDevice subscribes to that device's PropertyChanged. A disconnect disposes the popup,
 * switching or connected stops the timeout timer, and any other state restarts a stopped timer.
 * Settings, reconnect and connect commands act on the current device and record a click event.
 * Closing the toast logs, asks the UI service to close it and raises OnPopClosed.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa;
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.ComponentModel;
using System.Windows.Input;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Models.ToastModels
{
    internal class EarphonePopModel : ToastModel
    {
        private INotifyToastUIService uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        private DeviceEarphoneModel _currentDevice;

        public EarphonePopModel()
        {
            NotifyType = NotifyToastType.EarphonePopType;
            PopupPageWidth = 220;
            SetToastCloseAction(() =>
            {
                LogDebug("ToastClose");
                uiService.CloseToast(this);
                // Subscribers are told after the service has closed the toast, so a handler sees
                // the popup already gone.
                OnPopClosed?.Invoke(this);
            });
        }

        public event Action<EarphonePopModel> OnPopClosed;
       
        private void CurrentDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LogDebug("CurrentDevice_PropertyChanged:" + e.PropertyName);
            // Only ConnectState changes on an earphone device matter; all other property changes
            // are logged and ignored.
            if (sender is DeviceEarphoneModel device && e.PropertyName == nameof(device.ConnectState))
            {
                
                if (device.ConnectState == ConnectStateWrapper.kDisconnected)
                {
                    Dispose();
                }
                else if(device is { ConnectState: ConnectStateWrapper.kSwitchingTo } or { ConnectState: ConnectStateWrapper.kConnected })
                {
                    _timeoutTick?.Stop();
                }
                else if (_timeoutTick?.Enabled == false)
                {
                    _timeoutTick?.Start();
                }
            }
        }

        public bool IsTimeout { get; set; }
        // 指针是否进入提示框
        public bool PointerEntered { get; set; }

        public DeviceEarphoneModel CurrentDevice
        {
            get => _currentDevice;
            set
            {
                // The old device is unsubscribed before the new one is hooked, so only the current
                // device drives the popup. Assigning the same device twice still leaves a single
                // handler.
                if (_currentDevice is not null)
                {
                    _currentDevice.PropertyChanged -= CurrentDevice_PropertyChanged;
                }
                if (value is not null)
                {
                    value.PropertyChanged += CurrentDevice_PropertyChanged;
                }
                SetProperty(ref _currentDevice, value);
            }
        }


        /// <summary>
        /// Each read builds a new command. Its work is queued to the UI thread, where it opens the
        /// device's operation page, then closes the popup, then records the click.
        /// </summary>
        public ICommand SettingCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        CurrentDevice.OperationPageCommand?.Execute(null);
                        CloseBtnAction?.Invoke();
                        OnClickOneTrack("设置");
                    });
                });
            }
        }

        public ICommand ReconnectCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (CurrentDevice != null)
                    {
                        // IdHash is parsed as an int, so a non-numeric id throws FormatException
                        // inside the command. The click is recorded only after the call returns.
                        EarphoneBusinessWrapper.GetInstance().ReConnect(int.Parse(CurrentDevice.IdHash));
                        OnClickOneTrack("重新连接");
                    }
                });
            }
        }

        public ICommand ConnectCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (CurrentDevice != null)
                    {
                        EarphoneBusinessWrapper.GetInstance().Connect(int.Parse(CurrentDevice.IdHash));
                        OnClickOneTrack("连接");
                    }
                });
            }
        }

        /// <summary>
        /// Sends one click event carrying fixed tip and device-type properties, an empty peer model
        /// and the clicked button's label.
        /// </summary>
        private void OnClickOneTrack(string content)
        {
            var oTEventProperties = new TrackEventPropertiesWrapper();
            oTEventProperties.AddProperty("tip", "1262.13.0.1.29756");
            oTEventProperties.AddProperty("model_type", "电脑");
            oTEventProperties.AddProperty("peer_device_type", "耳机");
            oTEventProperties.AddProperty("peer_device_model", "");
            oTEventProperties.AddProperty("click_content", content);
            OneTrackWrapper.GetInstance().TrackEvent("click", oTEventProperties);
        }

        //深度调试
        private void LogDebug(string message)
        {
            LogHelper.Debug(GetType().Name, message);
        }
    }
}
