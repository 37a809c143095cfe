namespace MivoLia.MivoLia_XamlTypeInfo
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.InteropServices.WindowsRuntime;
    using global::Windows.Foundation;
    using global::Windows.Foundation.Collections;
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Controls.Primitives;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Input;
    using global::Microsoft.UI.Xaml.Interop;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml.Media.Animation;
    using global::Microsoft.UI.Xaml.Navigation;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute( "Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2405")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    class XamlTypeInfoProvider
    {
        string[] _typeNameTable;
        global::System.Type[] _typeTable;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<global::System.String, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember>();

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
                {
                    return xamlType;
                }

                int typeIndex = LookupTypeIndexByType(type);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }

                XamlUserType xamlUserType = xamlType as XamlUserType;
                if (xamlType == null || (xamlUserType != null && xamlUserType.IsReturnTypeStub && !xamlUserType.IsLocalType))
                {
                    var xamlTypeToAdd = CheckOtherMetadataProvidersForType(type);
                    // If the type was not found in other providers, fall back to original behavior - return null
                    // or a non-constructible type that was cached from within this provider.
                    if (xamlTypeToAdd != null)
                    {
                        // Type may never be constructible, but we should return it anyway at this point.
                        if (xamlTypeToAdd.IsConstructible || xamlType == null)
                        {
                            xamlType = xamlTypeToAdd;
                        }
                    }
                }
                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }

                int typeIndex = LookupTypeIndexByName(typeName);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }

                XamlUserType xamlUserType = xamlType as XamlUserType;
                if (xamlType == null || (xamlUserType != null && xamlUserType.IsReturnTypeStub && !xamlUserType.IsLocalType))
                {
                    var xamlTypeToAdd = CheckOtherMetadataProvidersForName(typeName);
                    // If the type was not found in other providers, fall back to original behavior - return null
                    // or a non-constructible type that was cached from within this provider.
                    if (xamlTypeToAdd != null)
                    {
                        // Type may never be constructible, but we should return it anyway at this point.
                        if (xamlTypeToAdd.IsConstructible || xamlType == null)
                        {
                            xamlType = xamlTypeToAdd;
                        }
                    }
                }
                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }
            global::Microsoft.UI.Xaml.Markup.IXamlMember xamlMember;
            lock (_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }

                xamlMember = CreateXamlMember(longMemberName);
                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }
            return xamlMember;
        }

        void InitTypeTables()
        {
            _typeNameTable = new string[50];
            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[2] = "Object";
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "MivoLia.MainWindow";
            _typeNameTable[5] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[6] = "MivoLia.Pages.AppRunWarnPage";
            _typeNameTable[7] = "Microsoft.UI.Xaml.Controls.Page";
            _typeNameTable[8] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[9] = "MivoLia.UserControls.NavigationButton";
            _typeNameTable[10] = "String";
            _typeNameTable[11] = "System.Windows.Input.ICommand";
            _typeNameTable[12] = "MivoLia.Pages.AppsListPage";
            _typeNameTable[13] = "MivoLia.Pages.CloseNotifyPage";
            _typeNameTable[14] = "MivoLia.Converters.OTAStateToVisibility";
            _typeNameTable[15] = "MivoLia.Pages.OTAPage";
            _typeNameTable[16] = "MivoLia.Converters.PrivacyStateToVisibility";
            _typeNameTable[17] = "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer";
            _typeNameTable[18] = "Microsoft.UI.Xaml.FrameworkElement";
            _typeNameTable[19] = "Microsoft.UI.Xaml.Controls.IAnimatedVisualSource";
            _typeNameTable[20] = "Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization";
            _typeNameTable[21] = "System.Enum";
            _typeNameTable[22] = "System.ValueType";
            _typeNameTable[23] = "TimeSpan";
            _typeNameTable[24] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[25] = "Double";
            _typeNameTable[26] = "Microsoft.UI.Composition.CompositionObject";
            _typeNameTable[27] = "Microsoft.UI.Xaml.Media.Stretch";
            _typeNameTable[28] = "AnimatedVisuals.Loading_light";
            _typeNameTable[29] = "System.Collections.Generic.IReadOnlyDictionary`2<String, Double>";
            _typeNameTable[30] = "MivoLia.Pages.PrivacyPage";
            _typeNameTable[31] = "CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter";
            _typeNameTable[32] = "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter";
            _typeNameTable[33] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[34] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[35] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[36] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[37] = "MivoLia.Pages.VoiceprintRecordingPage";
            _typeNameTable[38] = "Microsoft.UI.Xaml.Controls.WebView2";
            _typeNameTable[39] = "Microsoft.Web.WebView2.Core.CoreWebView2";
            _typeNameTable[40] = "Windows.UI.Color";
            _typeNameTable[41] = "System.Uri";
            _typeNameTable[42] = "MivoLia.Pages.WebContainerPage";
            _typeNameTable[43] = "MivoLia.Pages.WebOnlineServicePage";
            _typeNameTable[44] = "MivoLia.UserControls.TrayControl";
            _typeNameTable[45] = "CommunityToolkit.Mvvm.Input.IRelayCommand";
            _typeNameTable[46] = "MivoLia.PopWindows.TrayWindow";
            _typeNameTable[47] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[48] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";
            _typeNameTable[49] = "Int32";

            _typeTable = new global::System.Type[50];
            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[2] = typeof(global::System.Object);
            _typeTable[3] = typeof(global::System.Boolean);
            _typeTable[4] = typeof(global::MivoLia.MainWindow);
            _typeTable[5] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[6] = typeof(global::MivoLia.Pages.AppRunWarnPage);
            _typeTable[7] = typeof(global::Microsoft.UI.Xaml.Controls.Page);
            _typeTable[8] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[9] = typeof(global::MivoLia.UserControls.NavigationButton);
            _typeTable[10] = typeof(global::System.String);
            _typeTable[11] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[12] = typeof(global::MivoLia.Pages.AppsListPage);
            _typeTable[13] = typeof(global::MivoLia.Pages.CloseNotifyPage);
            _typeTable[14] = typeof(global::MivoLia.Converters.OTAStateToVisibility);
            _typeTable[15] = typeof(global::MivoLia.Pages.OTAPage);
            _typeTable[16] = typeof(global::MivoLia.Converters.PrivacyStateToVisibility);
            _typeTable[17] = typeof(global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer);
            _typeTable[18] = typeof(global::Microsoft.UI.Xaml.FrameworkElement);
            _typeTable[19] = typeof(global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource);
            _typeTable[20] = typeof(global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization);
            _typeTable[21] = typeof(global::System.Enum);
            _typeTable[22] = typeof(global::System.ValueType);
            _typeTable[23] = typeof(global::System.TimeSpan);
            _typeTable[24] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[25] = typeof(global::System.Double);
            _typeTable[26] = typeof(global::Microsoft.UI.Composition.CompositionObject);
            _typeTable[27] = typeof(global::Microsoft.UI.Xaml.Media.Stretch);
            _typeTable[28] = typeof(global::AnimatedVisuals.Loading_light);
            _typeTable[29] = typeof(global::System.Collections.Generic.IReadOnlyDictionary<string, double>);
            _typeTable[30] = typeof(global::MivoLia.Pages.PrivacyPage);
            _typeTable[31] = typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter);
            _typeTable[32] = typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter);
            _typeTable[33] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[34] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[35] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[36] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[37] = typeof(global::MivoLia.Pages.VoiceprintRecordingPage);
            _typeTable[38] = typeof(global::Microsoft.UI.Xaml.Controls.WebView2);
            _typeTable[39] = typeof(global::Microsoft.Web.WebView2.Core.CoreWebView2);
            _typeTable[40] = typeof(global::Windows.UI.Color);
            _typeTable[41] = typeof(global::System.Uri);
            _typeTable[42] = typeof(global::MivoLia.Pages.WebContainerPage);
            _typeTable[43] = typeof(global::MivoLia.Pages.WebOnlineServicePage);
            _typeTable[44] = typeof(global::MivoLia.UserControls.TrayControl);
            _typeTable[45] = typeof(global::CommunityToolkit.Mvvm.Input.IRelayCommand);
            _typeTable[46] = typeof(global::MivoLia.PopWindows.TrayWindow);
            _typeTable[47] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[48] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
            _typeTable[49] = typeof(global::System.Int32);
        }

        int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i = 0; i < _typeNameTable.Length; i++)
            {
                if (0 == string.CompareOrdinal(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }

        int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            for (int i = 0; i < _typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            XamlSystemBaseType xamlType = null;
            XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {

            case 0:    // Microsoft.UI.Xaml.Controls.XamlControlsResources
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                userType.Activator = Activate_0_XamlControlsResources;
                userType.DictionaryAdd = MapAdd_0_XamlControlsResources;
                userType.AddMemberName("UseCompactResources");
                xamlType = userType;
                break;

            case 1:    // Microsoft.UI.Xaml.ResourceDictionary
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 2:    // Object
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 3:    // Boolean
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 4:    // MivoLia.MainWindow
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                userType.Activator = Activate_4_MainWindow;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 5:    // Microsoft.UI.Xaml.Window
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 6:    // MivoLia.Pages.AppRunWarnPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_6_AppRunWarnPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 7:    // Microsoft.UI.Xaml.Controls.Page
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 8:    // Microsoft.UI.Xaml.Controls.UserControl
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 9:    // MivoLia.UserControls.NavigationButton
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_9_NavigationButton;
                userType.AddMemberName("DisplayContent");
                userType.AddMemberName("Navigated");
                userType.AddMemberName("NavigationCommand");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 10:    // String
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 11:    // System.Windows.Input.ICommand
                userType = new XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 12:    // MivoLia.Pages.AppsListPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 13:    // MivoLia.Pages.CloseNotifyPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_13_CloseNotifyPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 14:    // MivoLia.Converters.OTAStateToVisibility
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_14_OTAStateToVisibility;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 15:    // MivoLia.Pages.OTAPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_15_OTAPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 16:    // MivoLia.Converters.PrivacyStateToVisibility
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_16_PrivacyStateToVisibility;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 17:    // Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                userType.Activator = Activate_17_AnimatedVisualPlayer;
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Source");
                userType.AddMemberName("Source");
                userType.AddMemberName("AnimationOptimization");
                userType.AddMemberName("AutoPlay");
                userType.AddMemberName("Diagnostics");
                userType.AddMemberName("Duration");
                userType.AddMemberName("FallbackContent");
                userType.AddMemberName("IsAnimatedVisualLoaded");
                userType.AddMemberName("IsPlaying");
                userType.AddMemberName("PlaybackRate");
                userType.AddMemberName("ProgressObject");
                userType.AddMemberName("Stretch");
                xamlType = userType;
                break;

            case 18:    // Microsoft.UI.Xaml.FrameworkElement
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 19:    // Microsoft.UI.Xaml.Controls.IAnimatedVisualSource
                userType = new XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 20:    // Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Latency", global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization.Latency);
                userType.AddEnumValue("Resources", global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization.Resources);
                xamlType = userType;
                break;

            case 21:    // System.Enum
                xamlType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                break;

            case 22:    // System.ValueType
                xamlType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 23:    // TimeSpan
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 24:    // Microsoft.UI.Xaml.DataTemplate
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 25:    // Double
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 26:    // Microsoft.UI.Composition.CompositionObject
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 27:    // Microsoft.UI.Xaml.Media.Stretch
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 28:    // AnimatedVisuals.Loading_light
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_28_Loading_light;
                userType.AddMemberName("FrameCount");
                userType.AddMemberName("Framerate");
                userType.AddMemberName("Duration");
                userType.AddMemberName("Markers");
                xamlType = userType;
                break;

            case 29:    // System.Collections.Generic.IReadOnlyDictionary<String, Double>
                userType = new XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 30:    // MivoLia.Pages.PrivacyPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_30_PrivacyPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 31:    // CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter"));
                userType.Activator = Activate_31_BoolToVisibilityConverter;
                xamlType = userType;
                break;

            case 32:    // CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.Activator = Activate_32_BoolToObjectConverter;
                userType.AddMemberName("FalseValue");
                userType.AddMemberName("TrueValue");
                xamlType = userType;
                break;

            case 33:    // Microsoft.UI.Xaml.DependencyObject
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 34:    // Microsoft.UI.Xaml.Controls.ProgressBar
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                userType.Activator = Activate_34_ProgressBar;
                userType.AddMemberName("IsIndeterminate");
                userType.AddMemberName("ShowError");
                userType.AddMemberName("ShowPaused");
                userType.AddMemberName("TemplateSettings");
                xamlType = userType;
                break;

            case 35:    // Microsoft.UI.Xaml.Controls.Primitives.RangeBase
                xamlType = new XamlSystemBaseType(typeName, type);
                break;

            case 36:    // Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 37:    // MivoLia.Pages.VoiceprintRecordingPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_37_VoiceprintRecordingPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 38:    // Microsoft.UI.Xaml.Controls.WebView2
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                userType.Activator = Activate_38_WebView2;
                userType.AddMemberName("CanGoBack");
                userType.AddMemberName("CanGoForward");
                userType.AddMemberName("CoreWebView2");
                userType.AddMemberName("DefaultBackgroundColor");
                userType.AddMemberName("Source");
                xamlType = userType;
                break;

            case 39:    // Microsoft.Web.WebView2.Core.CoreWebView2
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 40:    // Windows.UI.Color
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 41:    // System.Uri
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 42:    // MivoLia.Pages.WebContainerPage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_42_WebContainerPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 43:    // MivoLia.Pages.WebOnlineServicePage
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator = Activate_43_WebOnlineServicePage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 44:    // MivoLia.UserControls.TrayControl
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_44_TrayControl;
                userType.AddMemberName("OpenMainClientCommand");
                userType.AddMemberName("OpenSettingCommand");
                userType.AddMemberName("ExitApplicationCommand");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 45:    // CommunityToolkit.Mvvm.Input.IRelayCommand
                userType = new XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 46:    // MivoLia.PopWindows.TrayWindow
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                userType.Activator = Activate_46_TrayWindow;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 47:    // Microsoft.UI.Xaml.Controls.TreeViewNode
                userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.Activator = Activate_47_TreeViewNode;
                userType.AddMemberName("Children");
                userType.AddMemberName("Content");
                userType.AddMemberName("Depth");
                userType.AddMemberName("HasChildren");
                userType.AddMemberName("HasUnrealizedChildren");
                userType.AddMemberName("IsExpanded");
                userType.AddMemberName("Parent");
                userType.SetIsBindable();
                xamlType = userType;
                break;

            case 48:    // System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.TreeViewNode>
                userType = new XamlUserType(this, typeName, type, null);
                userType.CollectionAdd = VectorAdd_48_IList;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 49:    // Int32
                xamlType = new XamlSystemBaseType(typeName, type);
                break;
            }
            return xamlType;
        }
        global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    var otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider progro;

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Core_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_DataGrid_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Input_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Layout_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Markdown_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Media_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::PcControlCenter.PcControlCenter_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    progro = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(progro);

                    _otherProviders = otherProviders;
                }
                return _otherProviders;
            }
        }

        global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType progIXamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType foundXamlType = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider prog in OtherProviders)
            {
                progIXamlType = prog.GetXamlType(typeName);
                if (progIXamlType != null)
                {
                    // Return early, if this is a constructible type, otherwise keep looking
                    // for constructible version, but hold on to this type, in case we don't
                    // find another one.
                    if (progIXamlType.IsConstructible)
                    {
                        return progIXamlType;
                    }
                    else
                    {
                        foundXamlType = progIXamlType;
                    }
                }
            }

            // We didn't find any constructible type, return whatever we found.
            return foundXamlType;
        }

        global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType progIXamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType foundXamlType = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider prog in OtherProviders)
            {
                progIXamlType = prog.GetXamlType(type);
                if (progIXamlType != null)
                {
                    // Return early, if this is a constructible type, otherwise keep looking
                    // for constructible version, but hold on to this type, in case we don't
                    // find another one.
                    if (progIXamlType.IsConstructible)
                    {
                        return progIXamlType;
                    }
                    else
                    {
                        foundXamlType = progIXamlType;
                    }
                }
            }

            // We didn't find any constructible type, return whatever we found.
            return foundXamlType;
        }

        object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources;
        }
        void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources = (global::System.Boolean)Value;
        }
        object get_1_NavigationButton_DisplayContent(object instance)
        {
            return ((global::MivoLia.UserControls.NavigationButton)instance).DisplayContent;
        }
        void set_1_NavigationButton_DisplayContent(object instance, object Value)
        {
            ((global::MivoLia.UserControls.NavigationButton)instance).DisplayContent = (global::System.String)Value;
        }
        object get_2_NavigationButton_Navigated(object instance)
        {
            return ((global::MivoLia.UserControls.NavigationButton)instance).Navigated;
        }
        void set_2_NavigationButton_Navigated(object instance, object Value)
        {
            ((global::MivoLia.UserControls.NavigationButton)instance).Navigated = (global::System.Boolean)Value;
        }
        object get_3_NavigationButton_NavigationCommand(object instance)
        {
            return ((global::MivoLia.UserControls.NavigationButton)instance).NavigationCommand;
        }
        void set_3_NavigationButton_NavigationCommand(object instance, object Value)
        {
            ((global::MivoLia.UserControls.NavigationButton)instance).NavigationCommand = (global::System.Windows.Input.ICommand)Value;
        }
        object get_4_AnimatedVisualPlayer_Source(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Source;
        }
        void set_4_AnimatedVisualPlayer_Source(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Source = (global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource)Value;
        }
        object get_5_AnimatedVisualPlayer_AnimationOptimization(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).AnimationOptimization;
        }
        void set_5_AnimatedVisualPlayer_AnimationOptimization(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).AnimationOptimization = (global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization)Value;
        }
        object get_6_AnimatedVisualPlayer_AutoPlay(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).AutoPlay;
        }
        void set_6_AnimatedVisualPlayer_AutoPlay(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).AutoPlay = (global::System.Boolean)Value;
        }
        object get_7_AnimatedVisualPlayer_Diagnostics(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Diagnostics;
        }
        object get_8_AnimatedVisualPlayer_Duration(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Duration;
        }
        object get_9_AnimatedVisualPlayer_FallbackContent(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).FallbackContent;
        }
        void set_9_AnimatedVisualPlayer_FallbackContent(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).FallbackContent = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        object get_10_AnimatedVisualPlayer_IsAnimatedVisualLoaded(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).IsAnimatedVisualLoaded;
        }
        object get_11_AnimatedVisualPlayer_IsPlaying(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).IsPlaying;
        }
        object get_12_AnimatedVisualPlayer_PlaybackRate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).PlaybackRate;
        }
        void set_12_AnimatedVisualPlayer_PlaybackRate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).PlaybackRate = (global::System.Double)Value;
        }
        object get_13_AnimatedVisualPlayer_ProgressObject(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).ProgressObject;
        }
        object get_14_AnimatedVisualPlayer_Stretch(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Stretch;
        }
        void set_14_AnimatedVisualPlayer_Stretch(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)instance).Stretch = (global::Microsoft.UI.Xaml.Media.Stretch)Value;
        }
        object get_15_Loading_light_FrameCount(object instance)
        {
            return ((global::AnimatedVisuals.Loading_light)instance).FrameCount;
        }
        object get_16_Loading_light_Framerate(object instance)
        {
            return ((global::AnimatedVisuals.Loading_light)instance).Framerate;
        }
        object get_17_Loading_light_Duration(object instance)
        {
            return ((global::AnimatedVisuals.Loading_light)instance).Duration;
        }
        object get_18_Loading_light_Markers(object instance)
        {
            return ((global::AnimatedVisuals.Loading_light)instance).Markers;
        }
        object get_19_BoolToObjectConverter_FalseValue(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).FalseValue;
        }
        void set_19_BoolToObjectConverter_FalseValue(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).FalseValue = (global::System.Object)Value;
        }
        object get_20_BoolToObjectConverter_TrueValue(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).TrueValue;
        }
        void set_20_BoolToObjectConverter_TrueValue(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).TrueValue = (global::System.Object)Value;
        }
        object get_21_ProgressBar_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate;
        }
        void set_21_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate = (global::System.Boolean)Value;
        }
        object get_22_ProgressBar_ShowError(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError;
        }
        void set_22_ProgressBar_ShowError(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError = (global::System.Boolean)Value;
        }
        object get_23_ProgressBar_ShowPaused(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused;
        }
        void set_23_ProgressBar_ShowPaused(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused = (global::System.Boolean)Value;
        }
        object get_24_ProgressBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).TemplateSettings;
        }
        object get_25_WebView2_CanGoBack(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoBack;
        }
        void set_25_WebView2_CanGoBack(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoBack = (global::System.Boolean)Value;
        }
        object get_26_WebView2_CanGoForward(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoForward;
        }
        void set_26_WebView2_CanGoForward(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoForward = (global::System.Boolean)Value;
        }
        object get_27_WebView2_CoreWebView2(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CoreWebView2;
        }
        object get_28_WebView2_DefaultBackgroundColor(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).DefaultBackgroundColor;
        }
        void set_28_WebView2_DefaultBackgroundColor(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).DefaultBackgroundColor = (global::Windows.UI.Color)Value;
        }
        object get_29_WebView2_Source(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).Source;
        }
        void set_29_WebView2_Source(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).Source = (global::System.Uri)Value;
        }
        object get_30_TrayControl_OpenMainClientCommand(object instance)
        {
            return ((global::MivoLia.UserControls.TrayControl)instance).OpenMainClientCommand;
        }
        object get_31_TrayControl_OpenSettingCommand(object instance)
        {
            return ((global::MivoLia.UserControls.TrayControl)instance).OpenSettingCommand;
        }
        object get_32_TrayControl_ExitApplicationCommand(object instance)
        {
            return ((global::MivoLia.UserControls.TrayControl)instance).ExitApplicationCommand;
        }
        object get_33_TreeViewNode_Children(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Children;
        }
        object get_34_TreeViewNode_Content(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Content;
        }
        void set_34_TreeViewNode_Content(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Content = (global::System.Object)Value;
        }
        object get_35_TreeViewNode_Depth(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Depth;
        }
        object get_36_TreeViewNode_HasChildren(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasChildren;
        }
        object get_37_TreeViewNode_HasUnrealizedChildren(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasUnrealizedChildren;
        }
        void set_37_TreeViewNode_HasUnrealizedChildren(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasUnrealizedChildren = (global::System.Boolean)Value;
        }
        object get_38_TreeViewNode_IsExpanded(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).IsExpanded;
        }
        void set_38_TreeViewNode_IsExpanded(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).IsExpanded = (global::System.Boolean)Value;
        }
        object get_39_TreeViewNode_Parent(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Parent;
        }
        object Activate_0_XamlControlsResources()
        {
            return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources();
        }
        object Activate_4_MainWindow()
        {
            return new global::MivoLia.MainWindow();
        }
        object Activate_6_AppRunWarnPage()
        {
            return new global::MivoLia.Pages.AppRunWarnPage();
        }
        object Activate_9_NavigationButton()
        {
            return new global::MivoLia.UserControls.NavigationButton();
        }
        object Activate_13_CloseNotifyPage()
        {
            return new global::MivoLia.Pages.CloseNotifyPage();
        }
        object Activate_14_OTAStateToVisibility()
        {
            return new global::MivoLia.Converters.OTAStateToVisibility();
        }
        object Activate_15_OTAPage()
        {
            return new global::MivoLia.Pages.OTAPage();
        }
        object Activate_16_PrivacyStateToVisibility()
        {
            return new global::MivoLia.Converters.PrivacyStateToVisibility();
        }
        object Activate_17_AnimatedVisualPlayer()
        {
            return new global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer();
        }
        object Activate_28_Loading_light()
        {
            return new global::AnimatedVisuals.Loading_light();
        }
        object Activate_30_PrivacyPage()
        {
            return new global::MivoLia.Pages.PrivacyPage();
        }
        object Activate_31_BoolToVisibilityConverter()
        {
            return new global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter();
        }
        object Activate_32_BoolToObjectConverter()
        {
            return new global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter();
        }
        object Activate_34_ProgressBar()
        {
            return new global::Microsoft.UI.Xaml.Controls.ProgressBar();
        }
        object Activate_37_VoiceprintRecordingPage()
        {
            return new global::MivoLia.Pages.VoiceprintRecordingPage();
        }
        object Activate_38_WebView2()
        {
            return new global::Microsoft.UI.Xaml.Controls.WebView2();
        }
        object Activate_42_WebContainerPage()
        {
            return new global::MivoLia.Pages.WebContainerPage();
        }
        object Activate_43_WebOnlineServicePage()
        {
            return new global::MivoLia.Pages.WebOnlineServicePage();
        }
        object Activate_44_TrayControl()
        {
            return new global::MivoLia.UserControls.TrayControl();
        }
        object Activate_46_TrayWindow()
        {
            return new global::MivoLia.PopWindows.TrayWindow();
        }
        object Activate_47_TreeViewNode()
        {
            return new global::Microsoft.UI.Xaml.Controls.TreeViewNode();
        }
        void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            var that = (global::System.Collections.Generic.IDictionary<object, object>)(instance);
            var key_ = (global::System.Object)key;
            var item_ = (global::System.Object)item;
            that.Add(key_, item_);

        }
        void VectorAdd_48_IList(object instance, object item)
        {
            var that = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)(instance);
            var item_ = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)(item);
            that.Add(item_);
        }

        global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            XamlMember xamlMember = null;
            switch (longMemberName)
            {
            case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                xamlMember = new XamlMember(this, "UseCompactResources", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                xamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                break;
            }
            case "MivoLia.UserControls.NavigationButton.DisplayContent":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.NavigationButton");
                xamlMember = new XamlMember(this, "DisplayContent", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_1_NavigationButton_DisplayContent;
                xamlMember.Setter = set_1_NavigationButton_DisplayContent;
                break;
            }
            case "MivoLia.UserControls.NavigationButton.Navigated":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.NavigationButton");
                xamlMember = new XamlMember(this, "Navigated", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_2_NavigationButton_Navigated;
                xamlMember.Setter = set_2_NavigationButton_Navigated;
                break;
            }
            case "MivoLia.UserControls.NavigationButton.NavigationCommand":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.NavigationButton");
                xamlMember = new XamlMember(this, "NavigationCommand", "System.Windows.Input.ICommand");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_3_NavigationButton_NavigationCommand;
                xamlMember.Setter = set_3_NavigationButton_NavigationCommand;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Source":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "Source", "Microsoft.UI.Xaml.Controls.IAnimatedVisualSource");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_4_AnimatedVisualPlayer_Source;
                xamlMember.Setter = set_4_AnimatedVisualPlayer_Source;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.AnimationOptimization":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "AnimationOptimization", "Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_5_AnimatedVisualPlayer_AnimationOptimization;
                xamlMember.Setter = set_5_AnimatedVisualPlayer_AnimationOptimization;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.AutoPlay":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "AutoPlay", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_6_AnimatedVisualPlayer_AutoPlay;
                xamlMember.Setter = set_6_AnimatedVisualPlayer_AutoPlay;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Diagnostics":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "Diagnostics", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_7_AnimatedVisualPlayer_Diagnostics;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Duration":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "Duration", "TimeSpan");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_8_AnimatedVisualPlayer_Duration;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.FallbackContent":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "FallbackContent", "Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_9_AnimatedVisualPlayer_FallbackContent;
                xamlMember.Setter = set_9_AnimatedVisualPlayer_FallbackContent;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.IsAnimatedVisualLoaded":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "IsAnimatedVisualLoaded", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_10_AnimatedVisualPlayer_IsAnimatedVisualLoaded;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.IsPlaying":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "IsPlaying", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_11_AnimatedVisualPlayer_IsPlaying;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.PlaybackRate":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "PlaybackRate", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_12_AnimatedVisualPlayer_PlaybackRate;
                xamlMember.Setter = set_12_AnimatedVisualPlayer_PlaybackRate;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.ProgressObject":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "ProgressObject", "Microsoft.UI.Composition.CompositionObject");
                xamlMember.Getter = get_13_AnimatedVisualPlayer_ProgressObject;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Stretch":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer");
                xamlMember = new XamlMember(this, "Stretch", "Microsoft.UI.Xaml.Media.Stretch");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_14_AnimatedVisualPlayer_Stretch;
                xamlMember.Setter = set_14_AnimatedVisualPlayer_Stretch;
                break;
            }
            case "AnimatedVisuals.Loading_light.FrameCount":
            {
                _ = (XamlUserType)GetXamlTypeByName("AnimatedVisuals.Loading_light");
                xamlMember = new XamlMember(this, "FrameCount", "Double");
                xamlMember.Getter = get_15_Loading_light_FrameCount;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "AnimatedVisuals.Loading_light.Framerate":
            {
                _ = (XamlUserType)GetXamlTypeByName("AnimatedVisuals.Loading_light");
                xamlMember = new XamlMember(this, "Framerate", "Double");
                xamlMember.Getter = get_16_Loading_light_Framerate;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "AnimatedVisuals.Loading_light.Duration":
            {
                _ = (XamlUserType)GetXamlTypeByName("AnimatedVisuals.Loading_light");
                xamlMember = new XamlMember(this, "Duration", "TimeSpan");
                xamlMember.Getter = get_17_Loading_light_Duration;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "AnimatedVisuals.Loading_light.Markers":
            {
                _ = (XamlUserType)GetXamlTypeByName("AnimatedVisuals.Loading_light");
                xamlMember = new XamlMember(this, "Markers", "System.Collections.Generic.IReadOnlyDictionary`2<String, Double>");
                xamlMember.Getter = get_18_Loading_light_Markers;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.FalseValue":
            {
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                xamlMember = new XamlMember(this, "FalseValue", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_19_BoolToObjectConverter_FalseValue;
                xamlMember.Setter = set_19_BoolToObjectConverter_FalseValue;
                break;
            }
            case "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.TrueValue":
            {
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                xamlMember = new XamlMember(this, "TrueValue", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_20_BoolToObjectConverter_TrueValue;
                xamlMember.Setter = set_20_BoolToObjectConverter_TrueValue;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new XamlMember(this, "IsIndeterminate", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_21_ProgressBar_IsIndeterminate;
                xamlMember.Setter = set_21_ProgressBar_IsIndeterminate;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new XamlMember(this, "ShowError", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_22_ProgressBar_ShowError;
                xamlMember.Setter = set_22_ProgressBar_ShowError;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new XamlMember(this, "ShowPaused", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_23_ProgressBar_ShowPaused;
                xamlMember.Setter = set_23_ProgressBar_ShowPaused;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                xamlMember.Getter = get_24_ProgressBar_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.WebView2.CanGoBack":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.WebView2");
                xamlMember = new XamlMember(this, "CanGoBack", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_25_WebView2_CanGoBack;
                xamlMember.Setter = set_25_WebView2_CanGoBack;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.WebView2.CanGoForward":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.WebView2");
                xamlMember = new XamlMember(this, "CanGoForward", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_26_WebView2_CanGoForward;
                xamlMember.Setter = set_26_WebView2_CanGoForward;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.WebView2.CoreWebView2":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.WebView2");
                xamlMember = new XamlMember(this, "CoreWebView2", "Microsoft.Web.WebView2.Core.CoreWebView2");
                xamlMember.Getter = get_27_WebView2_CoreWebView2;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.WebView2.DefaultBackgroundColor":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.WebView2");
                xamlMember = new XamlMember(this, "DefaultBackgroundColor", "Windows.UI.Color");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_28_WebView2_DefaultBackgroundColor;
                xamlMember.Setter = set_28_WebView2_DefaultBackgroundColor;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.WebView2.Source":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.WebView2");
                xamlMember = new XamlMember(this, "Source", "System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_29_WebView2_Source;
                xamlMember.Setter = set_29_WebView2_Source;
                break;
            }
            case "MivoLia.UserControls.TrayControl.OpenMainClientCommand":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.TrayControl");
                xamlMember = new XamlMember(this, "OpenMainClientCommand", "CommunityToolkit.Mvvm.Input.IRelayCommand");
                xamlMember.Getter = get_30_TrayControl_OpenMainClientCommand;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "MivoLia.UserControls.TrayControl.OpenSettingCommand":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.TrayControl");
                xamlMember = new XamlMember(this, "OpenSettingCommand", "CommunityToolkit.Mvvm.Input.IRelayCommand");
                xamlMember.Getter = get_31_TrayControl_OpenSettingCommand;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "MivoLia.UserControls.TrayControl.ExitApplicationCommand":
            {
                _ = (XamlUserType)GetXamlTypeByName("MivoLia.UserControls.TrayControl");
                xamlMember = new XamlMember(this, "ExitApplicationCommand", "CommunityToolkit.Mvvm.Input.IRelayCommand");
                xamlMember.Getter = get_32_TrayControl_ExitApplicationCommand;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                xamlMember.Getter = get_33_TreeViewNode_Children;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "Content", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_34_TreeViewNode_Content;
                xamlMember.Setter = set_34_TreeViewNode_Content;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "Depth", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_35_TreeViewNode_Depth;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "HasChildren", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_36_TreeViewNode_HasChildren;
                xamlMember.SetIsReadOnly();
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "HasUnrealizedChildren", "Boolean");
                xamlMember.Getter = get_37_TreeViewNode_HasUnrealizedChildren;
                xamlMember.Setter = set_37_TreeViewNode_HasUnrealizedChildren;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "IsExpanded", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_38_TreeViewNode_IsExpanded;
                xamlMember.Setter = set_38_TreeViewNode_IsExpanded;
                break;
            }
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
            {
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember.Getter = get_39_TreeViewNode_Parent;
                xamlMember.SetIsReadOnly();
                break;
            }
            }
            return xamlMember;
        }
    }
}
