using System;
namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// None is 1, not 0, so an unset value of 0 matches no named state; checks on None must compare
/// against 1.
/// </summary>
[Flags]
public enum DeviceConnectState
{
    /// <summary>
    /// 无状态（不展示）
    /// </summary>
    None = 1,
    /// <summary>
    /// 未连接
    /// </summary>
    Disconnected = 1 << 1,
    /// <summary>
    /// 正在连接
    /// </summary>
    RequestConnect = 1 << 2,
    /// <summary>
    /// 已连接
    /// </summary>
    Connected = 1 << 3,
    /// <summary>
    /// 正在请求断开连接
    /// </summary>
    RequestDisconnect = 1 << 4,
    /// <summary>
    /// 生效验证中
    /// </summary>
    Verify = 1 << 5,
    /// <summary>
    /// 出错
    /// </summary>
    Error = 1 << 6,
    /// <summary>
    /// 模式切换中
    /// </summary>
    RequestSwitchMode = 1 << 7,
}
