/*
 * Holds one clipboard history entry for the list view: sequence id, origin device, data source and
 * type, title, thumbnails and file name. Subclasses set DataType in their constructors. The
 * DeviceName getter builds a localized source label from DataSource whenever CopySource is not
 * NO_TYPE, and returns an empty string otherwise.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PcCSharpIPC.IPCDataProtocol;
using PcClipboard.Properties;
using System.Windows.Media;

namespace PcClipboard.Models;
public class ClipDataModel
{
    public int SeqId { get; set; }

    public string DeviceId { get; set; }

    private string fileName;

    private string deviceName;

    private string title;

    public string Title { get => title; set => title = value; }

    public ClipboardSyncDataSource DataSource { get; set; }

    public ImageSource[] ThumbImages { get; set; }

    public DataTypes DataType { get; set; }

    public CopySource CopySource { get; set; }

    public bool IsMultipleFile { get; set; }

    public string DeviceName
    {
        get
        {
            if (CopySource != CopySource.NO_TYPE)
                return string.Format(Resources.SourceTitle, GetTypeName(DataSource));
            return string.Empty;
        }
        set
        {
            deviceName = value;
        }
    }

    /// <summary>
    /// Maps the source enum to a localized device word. Any other value falls back to the generic
    /// Device text.
    /// </summary>
    private string GetTypeName(ClipboardSyncDataSource dataSource)
    {
        var result = dataSource switch
        {
            ClipboardSyncDataSource.Tv => Resources.TV,
            ClipboardSyncDataSource.MobilPhone => Resources.Phone,
            ClipboardSyncDataSource.Pad => Resources.Pad,
            ClipboardSyncDataSource.Computer => Resources.PC,
            _ => Resources.Device
        };
        return result;
    }

    /// <summary>
    /// 标记数据是否完整（true=完整数据，false=不完整数据）
    /// </summary>
    public bool IsCompleteData { get; internal set; } = true;

    public string FileName { get => fileName; set => fileName = value; }
}
