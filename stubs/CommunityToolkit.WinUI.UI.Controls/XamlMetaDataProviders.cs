// STAND-IN for the XAML metadata providers of the CommunityToolkit.WinUI.UI.Controls.* assemblies (package 7.x, not
// served), which 002's XamlTypeInfoProvider asks for types it doesn't know. None of those controls is stood in (no
// XAML of the tree uses them), so each provider knows no type and answers null, as a provider does for a foreign type.
using System;
using Microsoft.UI.Xaml.Markup;

namespace CommunityToolkit.WinUI.UI.Controls
{
    public abstract class NoTypesXamlMetaDataProvider : IXamlMetadataProvider
    {
        public IXamlType GetXamlType(Type type) => null;

        public IXamlType GetXamlType(string fullName) => null;

        public XmlnsDefinition[] GetXmlnsDefinitions() => Array.Empty<XmlnsDefinition>();
    }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Core_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_DataGrid_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Input_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Layout_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Markdown_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}

namespace CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Media_XamlTypeInfo
{
    public sealed class XamlMetaDataProvider : NoTypesXamlMetaDataProvider { }
}
