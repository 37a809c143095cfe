using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PcControlCenter.ViewModels.LanviRaViewModel;

/// <summary>
/// 发送列表页 ViewModel
/// </summary>
public partial class LanviRaSendListPageViewModel : ObservableObject
{
    #region 持久变量

    /// <summary>
    /// 当前选择处理的Drop 设备
    /// </summary>
    private DropDeviceModels _curDevice;

    /// <summary>
    /// 用于发送文件的设备列表
    /// </summary>
    private ObservableCollection<DropTaskModel> _dropTaskItems;

    /// <summary>
    /// 添加文件响应时间
    /// </summary>
    private bool _addFileButtonEnable = true;

    /// <summary>
    /// 拖动区域边框颜色
    /// </summary>
    private SolidColorBrush _borderBrush;

    /// <summary>
    /// 是否显示拖放区域
    /// </summary>
    private bool _dragAreaVisibility;

    /// <summary>
    /// 返回到上一个页面按钮的可视性
    /// </summary>
    private Visibility _backButtonVisibility = Visibility.Collapsed;

    /// <summary>
    /// 是否正在传输文件
    /// </summary>
    private bool _isReceiving;

    /// <summary>
    /// 是否有文件在拖拽
    /// </summary>
    private bool _isDraging;

    /// <summary>
    /// 任务列表右侧动态边距
    /// </summary>
    private Thickness _dynamicMargin;

    /// <summary>
    /// 用于快速查找的线程安全字典
    /// </summary>
    private ConcurrentDictionary<int, DropTaskModel> ItemDictionary { get; set; } = new ConcurrentDictionary<int, DropTaskModel>();

    /// <summary>
    /// 界面UI处理器
    /// </summary>
    private readonly DispatcherQueue curUIDiapatcherQueue = DispatcherQueue.GetForCurrentThread();

    #endregion

    public LanviRaSendListPageViewModel()
    {
        DragAreaVisibility = true;
        // The same colour is used again in RemoveItem when the list empties. The two must stay in
        // step.
        _borderBrush = new SolidColorBrush(Windows.UI.Color.FromArgb(0xff, 0x86, 0x90, 0x9C));
        _dropTaskItems = new ObservableCollection<DropTaskModel>();
    }

    #region 属性

    /// <summary>
    /// 当前选择处理的Drop 设备
    /// </summary>
    public DropDeviceModels CurDevice
    {
        get => _curDevice;
        set => SetProperty(ref _curDevice, value);
    }

    /// <summary>
    /// 是否有文件正在接收
    /// </summary>
    public bool IsReceiving
    {
        get => _isReceiving;
        set => SetProperty(ref _isReceiving, value);
    }
    /// <summary>
    /// 是否有文件在拖拽
    /// </summary>
    public bool IsDraging
    {
        get => _isDraging;
        set => SetProperty(ref _isDraging, value);
    }

    /// <summary>
    /// 用于发送文件的设备列表
    /// </summary>
    public ObservableCollection<DropTaskModel> DropTaskItems
    {
        get => _dropTaskItems;
        set => SetProperty(ref _dropTaskItems, value);
    }
    /// <summary>
    /// 拖动区域边框颜色
    /// </summary>
    public SolidColorBrush BorderColor
    {
        get => _borderBrush;
        set => SetProperty(ref _borderBrush, value);
    }

    /// <summary>
    /// 返回到上一个页面按钮的可视性
    /// </summary>
    public Visibility BackButtonVisibility
    {
        get => _backButtonVisibility;
        set
        {
            // The margin is updated on every set, even when the value is unchanged. Visible gives
            // a left margin of 184 and any other value gives 210.
            SetProperty(ref _backButtonVisibility, value);
            if (_backButtonVisibility == Visibility.Visible)
            {
                UpdateMargin(184, 0, 0, 0);
            }
            else
            {
                UpdateMargin(210, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// 是否显示拖放区域
    /// </summary>
    public bool DragAreaVisibility
    {
        get => _dragAreaVisibility;
        set => SetProperty(ref _dragAreaVisibility, value);
    }

    /// <summary>
    /// 触发添加文件按钮的间隔时间
    /// </summary>
    public bool AddFileButtonEnable
    {
        get => _addFileButtonEnable;
        set => SetProperty(ref _addFileButtonEnable, value);
    }

    #endregion

    #region 公共方法


    /// <summary>
    /// 添加任务项目
    /// </summary>
    /// <param name="item"></param>
    public void Append(DropTaskModel item)
    {
        _dropTaskItems.Add(item);
        // TryAdd keeps the first item for an Id. A duplicate Id is still added to the list but is
        // not in the map, so RemoveItem cannot remove it.
        ItemDictionary.TryAdd(item.Id, item);
    }

    /// <summary>
    /// 清空任务
    /// </summary>
    public void Clear()
    {
        // Only the list is emptied. ItemDictionary keeps its entries.
        _dropTaskItems.Clear();
    }

    /// <summary>
    /// 通过任务id移除指定的任务条目
    /// </summary>
    /// <param name="id"></param>
    public async void RemoveTaskByID(int id)
    {
        //删除任务状态栏如果提示操作成功后隔5秒删除,传输失败不会删除
        await Task.Delay(5000);
        // Matches on TaskId, while the map is keyed by Id. Every item with this TaskId is handed
        // to RemoveItem.
        for (int i = 0; i < _dropTaskItems.Count; i++)
        {
            if (_dropTaskItems[i].TaskId == id)
            {
                RemoveItem(_dropTaskItems[i]);
            }
        }
    }

    /// <summary>
    /// 移除一个任务项
    /// </summary>
    /// <param name="item"></param>
    private void RemoveItem(DropTaskModel item)
    {
        // The map entry is removed at once. The list change is queued for the UI thread, so the
        // list still holds the item until the queue runs.
        if (ItemDictionary.TryRemove(item.Id, out DropTaskModel temp))
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                _dropTaskItems.Remove(item);
                //当前列表是否已为空
                if (_dropTaskItems.Count == 0)
                {
                    //重置拖动区域的状态
                    BorderColor = new SolidColorBrush(Windows.UI.Color.FromArgb(0xff, 0x86, 0x90, 0x9C));
                    IsDraging = false;
                    DragAreaVisibility = true;
                }
            });
        }
    }

    /// <summary>
    /// 通过指定的任务ID查询当前对应的任务
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public DropTaskModel GetTaskByID(int id)
    {
        // Returns the first item with this TaskId, or null if there is none.
        for (int i = 0; i < _dropTaskItems.Count; i++)
        {
            if (_dropTaskItems[i].TaskId == id)
            {
                return _dropTaskItems[i];
            }
        }
        return null;
    }
    #endregion

    #region Margin 属性

    /// <summary>
    /// 动态边距属性
    /// </summary>
    public Thickness DynamicMargin
    {
        get => _dynamicMargin;
        set
        {
            // Unlike the other properties, this always raises the change event, even for an equal
            // value.
            _dynamicMargin = value;
            OnPropertyChanged(nameof(DynamicMargin));
        }
    }

    /// <summary>
    /// 更新任务列表动态边距
    /// </summary>
    /// <param name="left"></param>
    /// <param name="top"></param>
    /// <param name="right"></param>
    /// <param name="bottom"></param>
    public void UpdateMargin(double left, double top, double right, double bottom)
    {
        DynamicMargin = new Thickness(left, top, right, bottom);
    }
    #endregion
    /// <summary>
    /// 移除当前选择的文件目标对象
    /// </summary>
    /// <param name="id"></param>
    public void RemovoCurDevice(uint id)
    {
        // CurDevice may be null here. It is cleared only if it is still valid. A device
        // marked invalid while its picker is open is kept.
        if (CurDevice != null && CurDevice.ID == id && CurDevice.IsValidDevice)
        {
            CurDevice = null;
        }
    }
}
