namespace PcClipboard.Properties;

/// <summary>
/// The clipboard window's display strings.
/// </summary>
public static class Resources
{
    public static string SourceTitle => "来自{0}";

    public static string TV => "电视";

    public static string Phone => "手机";

    public static string Pad => "平板";

    public static string PC => "电脑";

    public static string Device => "设备";

    public static string TipNoData => "剪贴板：暂无记录";

    public static string TipText => "剪贴板：{0}条记录";

    public static string ImagesTitle => "{0}张图片";

    public static string VideoTitle => "{0}个视频";

    public static string FilesTitle => "{0}个文件";
}
