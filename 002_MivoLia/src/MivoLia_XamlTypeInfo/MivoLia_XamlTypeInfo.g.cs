using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;

#pragma warning disable 0105
using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Controls;
using global::Microsoft.UI.Xaml.Controls.Primitives;
using global::Microsoft.UI.Xaml.Data;
using global::Microsoft.UI.Xaml.Input;
using global::Microsoft.UI.Xaml.Interop;
using global::Microsoft.UI.Xaml.Media;
using global::Microsoft.UI.Xaml.Media.Animation;
using global::Microsoft.UI.Xaml.Navigation;
using global::Microsoft.UI.Xaml.Shapes;
using global::Windows.Foundation.Metadata;
#pragma warning restore 0105

namespace MivoLia.MivoLia_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", "3.0.0.2405")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public sealed class XamlMetaDataProvider : global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private XamlTypeInfoProvider _provider;

        private XamlTypeInfoProvider Provider
        {
            get
            {
                if (_provider == null) // Note - this might be called from multiple threads, but we can safely create multiple instances.
                {
                    _provider = new();
                }
                return _provider;
            }
        }


        // IXamlMetadataProvider
        // ---------------------------------------------

        [global::Windows.Foundation.Metadata.DefaultOverload]
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
        {
            return Provider.GetXamlTypeByType(type);
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            return Provider.GetXamlTypeByName(fullName);
        }

        public global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return Array.Empty<global::Microsoft.UI.Xaml.Markup.XmlnsDefinition>();
        }

        // ---------------------------------------------
    }
}
