// The part of App that the WinUI XAML compiler writes beside XamlTypeInfoProvider (the application's own
// IXamlMetadataProvider). Off Windows this file stands in for it; on Windows the real compiler writes it and this
// folder stays out of the build.
namespace MivoLia
{
    public partial class App
    {
        private global::MivoLia.MivoLia_XamlTypeInfo.XamlMetaDataProvider _appProvider;

        private global::MivoLia.MivoLia_XamlTypeInfo.XamlMetaDataProvider AppProvider => _appProvider ??= new();

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type) => AppProvider.GetXamlType(type);

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(string fullName) => AppProvider.GetXamlType(fullName);

        public global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions() => AppProvider.GetXmlnsDefinitions();
    }
}
