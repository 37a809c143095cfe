/*
 * Clipboard entry that combines text Content with a picture URL; its constructor tags it as
 * MixedType.
 */
namespace PcClipboard.Models;
public class MixedModel : ClipDataModel
{
    public string Content { get; set; }

    public string PictureUrl { get; set; }

    public MixedModel() : base() => DataType = DataTypes.MixedType;
}
