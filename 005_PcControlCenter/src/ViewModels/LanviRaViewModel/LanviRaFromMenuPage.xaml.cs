/*
 * Holds the device list and page state for a drop page opened from a menu. Devices are kept in two
 * groups: those with FoundByLyraService set come first, then the rest. Append and
 * UpdateDropDeviceList go through SerarchInsert, a binary search over that flag, to place a device
 * at the end of its own group. RemoveDataByID keeps a device whose file picker is still open and
 * only marks it invalid. The two visibility methods work as a pair: Reset hides the devices in the
 * second group, and Update shows again every hidden device.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Media.Animation;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PcControlCenter.ViewModels.LanviRaViewModel;

public partial class LanviRaFromMenuPageViewModel : ObservableObject
{
    #region 变量

    /// <summary>
    /// Looked up once when the view model is built, so a later change of resources is not picked up
    /// here.
    /// </summary>
    public string Source { get; set; } = ResourcesHelper.Resources("RightButtonFromMenu/Text");

    /// <summary>
    /// 发现到的Drop 设备列表
    /// </summary>
    public ObservableCollection<DropDeviceModels> _dropDevices;

    private LanviRaFromMenuPageStatus _dropPageStatus;

    private string _fileName;

    private string _fileCountText;

    private bool _isReceiving;

    private DropTaskModel _curFileItem;

    private DropDeviceModels _curDevice;

    /// <summary>
    /// Used only as a scratch counter by the matching count getter, which resets it to zero on each
    /// read.
    /// </summary>
    private int _transporttablePcQuantity = 0;
    private int _transporttablePhoneQuantity = 0;
    private int _transporttablePadQuantity = 0;

    #endregion

    #region 构造

    public LanviRaFromMenuPageViewModel()
    {
        // Goes through the setter so the list is never null, which the count getters and the
        // lookup methods rely on when they read _dropDevices.
        DropDevices = new();
    }

    #endregion

    #region 属性

    /// <summary>
    /// Drop 普通设备列表
    /// </summary>
    public ObservableCollection<DropDeviceModels> DropDevices
    {
        get => _dropDevices;
        set => SetProperty(ref _dropDevices, value);
    }

    /// <summary>
    /// Pc 数量
    /// </summary>
    public int TransporttablePcQuantity
    {
        // Each count is worked out again on every read, so adds, removes and Clear are seen.
        get
        {
            _transporttablePcQuantity = 0;
            if (_dropDevices.Count > 0)
            {
                foreach (var d in _dropDevices)
                {
                    if (d.Type == DropDeviceType.kPC)
                    {
                        _transporttablePcQuantity++;
                    }
                }
            }

            return _transporttablePcQuantity;
        }
    }
    /// <summary>
    /// Phone 数量
    /// </summary>
    public int TransporttablePhoneQuantity
    {
        get
        {
            // Same rule as the PC count.
            _transporttablePhoneQuantity = 0;
            if (_dropDevices.Count > 0)
            {
                foreach (var d in _dropDevices)
                {
                    if (d.Type == DropDeviceType.kPhone)
                    {
                        _transporttablePhoneQuantity++;
                    }
                }
            }

            return _transporttablePhoneQuantity;
        }
    }
    /// <summary>
    /// Pad 数量
    /// </summary>
    public int TransporttablePadQuantity
    {
        get
        {
            // Same rule as the PC count.
            _transporttablePadQuantity = 0;
            if (_dropDevices.Count > 0)
            {
                foreach (var d in _dropDevices)
                {
                    if (d.Type == DropDeviceType.kPad)
                    {
                        _transporttablePadQuantity++;
                    }
                }
            }

            return _transporttablePadQuantity;
        }
    }
    /// <summary>
    /// 传输设备界面状态 [默认 初始化状态/空置状态/显示第一个文件传输进度状态/多文件传输进度状态]
    /// </summary>
    public LanviRaFromMenuPageStatus DropPageStatus
    {
        get => _dropPageStatus;
        set => SetProperty(ref _dropPageStatus, value);
    }

    /// <summary>
    /// 正在传输文件
    /// </summary>
    public bool IsReceiving
    {
        get => _isReceiving;
        set => SetProperty(ref _isReceiving, value);
    }

    /// <summary>
    /// 当前传输的设备
    /// </summary>
    public DropTaskModel CurFileItem
    {
        get => _curFileItem;
        set => SetProperty(ref _curFileItem, value);
    }
    /// <summary>
    /// 当前操作Owner
    /// </summary>
    public DropDeviceModels CurDevice
    {
        get => _curDevice;
        set => SetProperty(ref _curDevice, value);
    }
    public string FileCountText
    {
        get => _fileCountText;
        set => SetProperty(ref _fileCountText, value);
    }

    public string FileName
    {
        get => _fileName;
        set => SetProperty(ref _fileName, value);
    }

    #endregion
    #region 公共方法
    /// <summary>
    /// 清空数据
    /// </summary>
    public void Clear()
    {
        DropDevices.Clear();
    }

    /// <summary>
    /// 插入
    /// </summary>
    /// <param name="date"></param>
    public void Append(DropDeviceModels date)
    {
        // Inserts in order rather than adding at the end, so the list stays grouped and the binary
        // search keeps working.
        InsertDevice(date);
    }
    /// <summary>
    /// 移除设备
    /// </summary>
    /// <param name="data"></param>
    public void RemoveData(DropDeviceModels data)
    {
        // Removes only the first entry that compares equal with ==, then stops. It does nothing
        // when there is no match.
        for (int i = 0; i < DropDevices.Count; i++)
        {
            if (DropDevices[i] == data)
            {
                DropDevices.RemoveAt(i);
                return;
            }
        }
    }
    /// <summary>
    /// 通过id移除模型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool RemoveDataByID(uint id)
    {
        var module = DropDevices.FirstOrDefault(d => d.ID == id);
        // Returns false both when no device has this id and, below, when the device is kept. A
        // caller can't tell these two cases apart from the result.
        if (module is null) return false;
        //如果还在弹出文件选择框
        if (module.IsOpenFilePopWindow)
        {
            // Stays in the list while its picker is open. The send list view model clears its
            // CurDevice only while the device is valid, so it keeps an invalid device too.
            module.IsValidDevice = false;
            return false;
        }
        DropDevices.Remove(module);
        return true;
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// 二分查找需要插入的位置
    /// </summary>
    /// <param name="models"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    private int SerarchInsert(ObservableCollection<DropDeviceModels> models, DropDeviceModels target)
    {
        //确认排序程序
        Func<DropDeviceModels?, DropDeviceModels?, int> sortOperate = (Left, Right) =>
        {
            // Orders devices only by FoundByLyraService: flagged before unflagged, and equal when
            // both share the flag. Rssi and names play no part.
            if (Left.FoundByLyraService && !Right.FoundByLyraService)
            {
                return -1;
            }
            else if (!Left.FoundByLyraService && Right.FoundByLyraService)
            {
                return 1;
            }
            return 0;
        };

        // On an empty list high is -1, the loop is skipped and 0 is returned.
        int n = models.Count();
        int low = 0, high = n - 1;
        if (target is null) return 0;
        while (low <= high)
        {
            int mid = ((high - low) >> 1) + low;
            var module = models[mid];

            if (module != null)
            {
                // Equal entries move low to the right, so the result is after the last device of
                // the target's group. For example, with [found, found, other] and a target with
                // the flag set: mid=1 gives 0, so low=2; mid=2 gives 1, so high=1; the result is
                // 2.
                if (sortOperate(module, target) <= 0)
                {
                    low = mid + 1;
                }
                else
                {
                    high = mid - 1;
                }
            }
            else
            {
                // A null entry stops the search, and the low reached so far is used as the
                // position.
                break;
            }
        }
        return low;
    }

    /// <summary>
    /// 插入设备到DropDevice列表
    /// </summary>
    /// <param name="device"></param>
    private void InsertDevice(DropDeviceModels device)
    {
        var index = SerarchInsert(DropDevices, device);
        // An index equal to Count means the end of the list, so the device is appended there.
        if (index == DropDevices.Count)
        {
            DropDevices.Add(device);
        }
        else
        {
            DropDevices.Insert(index, device);
        }
    }

    #endregion
    #region 公共方法

    /// <summary>
    /// 更新列表中的item
    /// </summary>
    /// <param name="id"></param>
    /// <param name="rssi"></param>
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
        // index stays -1 when no device matches, and the method then does nothing.
        if (index > -1)
        {
            var curItem = DropDevices[index];
            curItem.Rssi = rssi;
            // curItem is still in the list during this search. For [found, found, other] with
            // curItem at index 2: mid=1 gives low=2, then mid=2 compares it with itself and gives
            // low=3. The target is 3, which is index+1, so the item stays in place.
            var target = SerarchInsert(DropDevices, curItem);

            //判断节点
            if (target == index || target == (index + 1))
            {
                DropDevices[index].Rssi = rssi;
            }
            else
            {
                // The item is removed first, so InsertDevice searches the list without it and puts
                // it back at the end of its group.
                DropDevices.RemoveAt(index);
                InsertDevice(curItem);
            }
        }
    }

    public DropDeviceModels GetDropDeviceItemByID(uint id)
    {
        DropDeviceModels result = null;
        // The loop does not stop at a match, so the last device with this id wins. It returns null
        // when none match.
        for (int i = 0; i < _dropDevices.Count; i++)
        {
            if (_dropDevices[i].ID == id)
            {
                result = _dropDevices[i];
            }
        }
        return result;
    }

    /// <summary>
    /// 更新设备列表条目的可见属性
    /// </summary>
    public void UpdateDeviceShowVisibility()
    {
        // Shows every collapsed device, including those that ResetDeviceShowVisibility hid.
        foreach (var d in _dropDevices.Where(d => d.IsShowDeviceVisibility == Microsoft.UI.Xaml.Visibility.Collapsed))
        {
            d.IsShowDeviceVisibility = Microsoft.UI.Xaml.Visibility.Visible;
        }
    }

    /// <summary>
    /// 重置设备列表条目的可见属性
    /// </summary>
    public void ResetDeviceShowVisibility()
    {
        // Hides only the devices without FoundByLyraService. The flagged group keeps its current
        // visibility.
        foreach (var d in _dropDevices.Where(d => d.FoundByLyraService == false))
        {
            d.IsShowDeviceVisibility = Microsoft.UI.Xaml.Visibility.Collapsed;
        }
    }
    #endregion
}
