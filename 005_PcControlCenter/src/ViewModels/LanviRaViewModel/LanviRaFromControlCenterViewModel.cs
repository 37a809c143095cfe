/*
 * Keeps the device list for a quick-send panel in the control center, ordered so that devices with
 * FoundByLyraService set come before those without. New devices go through Append, which
 * binary-searches on that one flag and places each device at the end of its own group. The
 * per-type counts are not stored; they are recounted from the list on every read.
 * UpdateDropDeviceList changes a device's Rssi and may move it within its group. RemoveDataByID
 * keeps a device whose file popup is open and only flags it as invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static PcControlCenter.Helper.EnumDefinition;
using CommunityToolkit.Mvvm.ComponentModel;
using PcControlCenter.Models.DeviceModels;
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml.Controls;

namespace PcControlCenter.ViewModels.LanviRaViewModel;
/// <summary>
/// 随心送和控制中心快捷功能区的ViewModel
/// </summary>
public class LanviRaFromControlCenterViewModel : ObservableObject
    {
    public ObservableCollection<DropDeviceModels> _dropDevices;
    private LanviRaFromControlCenterPageStatus _dropPageStatus;
    private bool _isReceiving;
    private DropDeviceModels _curDevice;
    private int _transporttablePcQuantity;
    private int _transporttablePhoneQuantity;
    private int _transporttablePadQuantity;
    private string _source;
        /// <summary>
        /// 来源  用于埋点关联
        /// </summary>
    public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
    /// <summary>
    /// 设备集合
    /// </summary>
    public ObservableCollection<DropDeviceModels> DropDevices
        {
            // Creates an empty collection on first read, so Clear, Append and RemoveDataByID work
            // without any setup.
            get
            {
                if (_dropDevices == null)
                {
                _dropDevices = new ObservableCollection<DropDeviceModels>();
                }
                return _dropDevices;
            }
            // Only this property raises change notifications; the three counts below raise none,
            // so a binding sees a new count only when it reads the value again.
            set => SetProperty(ref _dropDevices, value);
        }
    /// <summary>
    /// 电脑数量
    /// </summary>
    public int TransporttablePcQuantity
    {
            get
        {
            // Each count is recomputed from the current device list on every read.
            _transporttablePcQuantity = 0;
            if (_dropDevices.Count > 0)
            {
            foreach (DropDeviceModels item in _dropDevices)
            {
                    // Each count looks at Type alone; a list with two kPC devices and one kPhone
                    // gives 2 here, 1 for phones and 0 for pads.
                    if (item.Type == DropDeviceType.kPC)
                    {
                    _transporttablePcQuantity++;
                    }
                }
            }
            return _transporttablePcQuantity;
        }
    }
    /// <summary>
    /// 手机数量
    /// </summary>
    public int TransporttablePhoneQuantity
    {
            get
            {
            _transporttablePhoneQuantity = 0;
            if (_dropDevices.Count > 0)
            {
            foreach (DropDeviceModels item in _dropDevices)
            {
                    if (item.Type == DropDeviceType.kPhone)
                    {
                    _transporttablePhoneQuantity++;
                    }   
                }
            }
            return _transporttablePhoneQuantity;
        }
    }
    /// <summary>
    /// 平板数量
    /// </summary>
    public int TransporttablePadQuantity
    {
            get
        {
            _transporttablePadQuantity = 0;
            if (_dropDevices.Count > 0)
            {
                foreach (DropDeviceModels item in _dropDevices)
                {
                    if (item.Type == DropDeviceType.kPad)
                    {
                    _transporttablePadQuantity++;
                    }
                }
            }
            return _transporttablePadQuantity;
        }
    }
    public bool IsReceiving
    {
            get => _isReceiving;
            set => SetProperty(ref _isReceiving, value);
    }
    /// <summary>
    /// 随心送快捷窗页面状态
    /// </summary>
    public LanviRaFromControlCenterPageStatus DropPageStatus
    {
            get => _dropPageStatus;
            set => SetProperty(ref _dropPageStatus, value);
    }
    /// <summary>
    /// 保存触发了传输请求的设备
    /// </summary>
    public DropDeviceModels CurDevice
    {
        get
        {
            return _curDevice;
        }
        set => SetProperty(ref _curDevice, value);
    }
        /// <summary>
        /// 清除所有设备
        /// </summary>
    public void Clear()
    {
            DropDevices.Clear();
    }
        /// <summary>
        /// 插入随心送设备
        /// </summary>
        /// <param name="device"></param>
    public void Append(DropDeviceModels device)
        {
        InsertDevice(device);
        }
        /// <summary>
        /// 移除设备
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
    public bool RemoveDataByID(uint id)
        {
        // Takes the first device with a matching ID; returns false when there is none.
        var target = DropDevices.FirstOrDefault(d => d.ID == id);

        if (target == null)
        {
            return false;
        }

        // A device with its file popup open stays in the list and is marked invalid, and the
        // caller gets false, the same result as for an ID that was not found.
        if (target.IsOpenFilePopWindow == true)
        {
            target.IsValidDevice = false;
            return false;
        }

        DropDevices.Remove(target);
        return true;
        }

    /// <summary>
    /// 二分法查找要插入的位置
    /// </summary>
    /// <param name="models"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    int SerarchInsert(ObservableCollection<DropDeviceModels> models, DropDeviceModels target)
    {
        // Orders only by FoundByLyraService: a flagged device sorts before an unflagged one, and
        // any two devices with the same flag compare equal, so no other field affects the order.
        Func<DropDeviceModels, DropDeviceModels, int> Compare = (DropDeviceModels Left, DropDeviceModels Right) =>
        {
            if (Left.FoundByLyraService && !Right.FoundByLyraService)
            {
                return -1; //左侧显示走ServiceFound,向左找
            }

            if (!Left.FoundByLyraService && Right.FoundByLyraService)
            {
                return 1; //右侧显示走ServiceFound,向右找
            }
            return 0;
        };

        int left = 0;
        int right = models.Count() - 1;
        // Equal items move the search to the right, so the result is the index just past the
        // target's group; with [T,T,F,F] and a T target: middle 1 (equal) gives left 2, middle 2
        // (F>T) gives right 1, and the result is 2.
        while (left <= right)//二分法查找插入的位置
        {
            // The loop never runs on an empty list, so the result there is also 0, whatever the
            // target.
            if (target == null)
            {
                return 0;
            }
            else
            {
                int middle;
                // Adds half the span to left instead of halving left+right, so the sum cannot
                // overflow.
                middle = ((right - left) >> 1) + left;
                // A null entry stops the search, and the current left is returned as the insertion
                // point.
                if (models[middle] != null)
                {
                    if (Compare(models[middle], target) > 0)
                    {
                        right = middle - 1;
                    }
                    else
                    {
                        left = middle + 1;
                    }
                }
                else
                {
                    break;
                }
            }

        }
        return left;
    }

    void InsertDevice(DropDeviceModels device)
    {
        int position = SerarchInsert(DropDevices, device);
        // An index equal to Count means the device belongs after every existing item, so it is
        // appended.
        if (position == DropDevices.Count)
        {
            DropDevices.Add(device);
        }
        else
        {
            DropDevices.Insert(position, device);
        }
    }
    public void UpdateDropDeviceList(int id, int rssi)
    {
        int index = -1;
        for (int i = 0; i < DropDevices.Count; i++)
        {
            if (DropDevices[i].ID == id && DropDevices[i].ID != rssi)
            {
                index = i;
                break;
            }
        }

        if (index > -1)
        {
            // The Rssi is set before the search, but the comparison ignores Rssi, so the search
            // only finds the end of the device's group.
            var device = DropDevices[index];
            device.Rssi = rssi;
            int position = SerarchInsert(DropDevices, device);
            // With [A(T),B(T),C(F)] and A at index 0, the search returns 2, which is neither 0 nor
            // 1, so A is moved behind B; a device that is already last in its group stays put.
            if (position == index || position == index + 1)
            {
                //没有变化，update Rssi属性，不执行移动操作
                DropDevices[index].Rssi = rssi;
            }
            else
            {
                //执行移动操作
                DropDevices.RemoveAt(index);
                // The search runs again on the list without the device, so the insertion index
                // counts the remaining items only.
                InsertDevice(device);
            }
        }
    }
    public DropDeviceModels GetDropDeviceItemByID(uint id)
    {
        DropDeviceModels device = null;
        // The loop does not stop at the first match, so the last device with this ID is returned;
        // the result is null when there is none.
        for (int i = 0; i < _dropDevices.Count; i++)
        {
            if (_dropDevices[i].ID == id)
            {
                device = _dropDevices[i];
            }
        }
        return device;
    }
    /// <summary>
    /// 二传成功后，取消其他设备的展开
    /// </summary>
    public void UpdateDeviceShowVisibility()
    {
        // Makes every collapsed device visible again, whichever group it is in.
        foreach (var device in _dropDevices.Where(d => d.IsShowDeviceVisibility == Microsoft.UI.Xaml.Visibility.Collapsed))
        {
            device.IsShowDeviceVisibility = Microsoft.UI.Xaml.Visibility.Visible;
        }
    }
    /// <summary>
    /// 二传成功后，重置其他设备的展开
    /// </summary>
    public void ResetDeviceShowVisibility()
    {
        // Only devices without FoundByLyraService are collapsed; flagged devices keep their
        // current visibility.
        foreach (var device in _dropDevices.Where(d => !d.FoundByLyraService))
        {
            device.IsShowDeviceVisibility = Microsoft.UI.Xaml.Visibility.Collapsed;
        }
    }

}
