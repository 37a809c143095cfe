/*
 * Text clipboard entry. IsLink checks whether the trimmed, lowercased Title looks like an http or
 * https URL.
 */
using System;
using System.Text.RegularExpressions;


namespace PcClipboard.Models;
public class TextModel : ClipDataModel
{
    public bool IsLink
    {
        get
        {
            if (!string.IsNullOrEmpty(this.Title) && IsValidUrl(this.Title))
                return true;
            else
                return false;
        }
    }

    public TextModel() : base() => DataType = DataTypes.TextType;

    private bool IsValidUrl(string input)
    {
        Regex urlRegex = new Regex(@"^(http(s)?://)[^\s/$.?#].[^\s]*$");
        string lowerCaseInput = input.ToLower().Trim();
        return urlRegex.IsMatch(lowerCaseInput);
    }
}
