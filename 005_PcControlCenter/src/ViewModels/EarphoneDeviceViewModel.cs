/*
 * Keeps earphone models in a concurrent dictionary keyed by id hash. Callers can look a model up
 * with GetEarphoneModel, or use UpdateModelProperty to queue an action that changes the model on
 * the UI thread.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PcControlCenter.ViewModels
{
    public class EarphoneDeviceViewModel : ObservableObject
    {
        ConcurrentDictionary<string, DeviceEarphoneModel> devices;
        public ConcurrentDictionary<string, DeviceEarphoneModel> Devices
        {
            get
            {
                // The dictionary is created lazily, so the getter never returns null, even after
                // Devices was set to null.
                if (devices == null)
                {
                    devices = new ConcurrentDictionary<string, DeviceEarphoneModel>();
                }
                return devices;
            }
            set
            {
                SetProperty(ref devices, value);
            }
        }
       
        public DeviceEarphoneModel GetEarphoneModel(string idhash) 
        {
           
            DeviceEarphoneModel model=null;
            try
            {
                // A missing key leaves model null. A null idhash makes TryGetValue throw; that
                // exception is caught and logged, and the method returns null.
                if (!Devices.TryGetValue(idhash, out model)) 
                {
                    model = Devices.GetValueOrDefault(idhash);
                }
            }
            catch (Exception ex) 
            {
                LogHelper.Error(nameof(EarphoneDeviceViewModel), "GetEarphoneModel Error :" + ex.Message+",idHash:"+idhash,nameof(GetEarphoneModel));
            }

            return model;
        }

        public void UpdateModelProperty(string idhash, Action<DeviceEarphoneModel> action) 
        {
            // The lookup runs on the calling thread. If no model is found, the action is silently
            // dropped.
            var device = this.GetEarphoneModel(idhash);
            if (device != null)
            {
                // The action runs later on the UI thread, against the instance found at lookup
                // time.
                UIDispathHelper.TryEnqueue(() =>
                {
                    action.Invoke(device);
                });
            }
        }
    }
}
