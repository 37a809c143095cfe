using System.Windows.Input;
using Microsoft.UI.Xaml.Media.Imaging;

namespace PcControlCenter.Model.FunctionModels;

/// <summary>
/// 功能模型
/// 集成两个模块的代码
/// 1.浮层页面
/// 2.应用快捷方式页面
/// </summary>
public interface IFunctionModel
{
    /// <summary>
    /// 功能描述
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// 功能图标
    /// </summary>
    public SvgImageSource IconPath { get; }

    /// <summary>
    /// 功能对应的按钮事件
    /// </summary>
    public ICommand ButtonAction { get; }

    /// <summary>
    /// 对应的浮层页是否已经打开
    /// </summary>
    bool Opened { get; set; }

    /// <summary>
    /// 对应的浮层页是否正在打开
    /// 改变按钮样式，不支持响应点击
    /// </summary>
    bool Opening { get; set; }

    /// <summary>
    /// 是否可用
    /// </summary>
    bool Enable { get; set; }
}
