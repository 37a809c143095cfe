namespace PcClipboard.Models;

/// <summary>
/// What an item of the history shows: text, text with a picture, pictures, videos or files.
/// </summary>
public enum DataTypes
{
    TextType,
    MixedType,
    ImageType,
    VideoType,
    FileType,
}
