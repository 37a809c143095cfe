#pragma warning disable 1591

namespace SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2405")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class XamlTypeInfoProvider
    {
        global::System.String[] _typeNameTable;
        global::System.Type[] _typeTable;

        global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember>();

        public Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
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

                // is it a stub that was returned by CreateXamlType? Try a custom
                // XamlMetadataProvider, if we have one.
                var xamlUserType = xamlType as global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType;
                if ((xamlType == null) ||
                    ((xamlUserType != null) && (xamlUserType.IsReturnTypeStub) && (!xamlUserType.IsLocalType)))
                {
                    var otherType = CheckOtherMetadataProvidersForType(type);
                    if (otherType != null && (otherType.IsConstructible || xamlType == null))
                    {
                        xamlType = otherType;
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

        public Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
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

                // is it a stub that was returned by CreateXamlType? Try a custom
                // XamlMetadataProvider, if we have one.
                var xamlUserType = xamlType as global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType;
                if ((xamlType == null) || 
                    ((xamlUserType != null) && (xamlUserType.IsReturnTypeStub) && (!xamlUserType.IsLocalType)))
                {
                    var otherType = CheckOtherMetadataProvidersForName(typeName);
                    if (otherType != null && (otherType.IsConstructible || xamlType == null))
                    {
                        xamlType = otherType;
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

        public Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if(string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlMember xamlMember;
            lock (_xamlMembers)
            {
                if(_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }

                xamlMember = CreateXamlMember(longMemberName);
                if(xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }
            return xamlMember;
        }

        void InitTypeTables()
        {
            _typeNameTable = new global::System.String[50];
            _typeNameTable[0] = "SubtitleTranscription.DialogManager.ContentDialogContainer";
            _typeNameTable[1] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[2] = "SubtitleTranscription.UserControls.SubtitleZone";
            _typeNameTable[3] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[4] = "String";
            _typeNameTable[5] = "Int32";
            _typeNameTable[6] = "SubtitleTranscription.UserControls.SubtitleZoneType";
            _typeNameTable[7] = "System.Enum";
            _typeNameTable[8] = "System.ValueType";
            _typeNameTable[9] = "Object";
            _typeNameTable[10] = "SubtitleTranscription.UserControls.SubtitleWorkState";
            _typeNameTable[11] = "SubtitleTranscription.Utils.DllHelper.LanguageType";
            _typeNameTable[12] = "System.Collections.Generic.List`1<System.Text.StringBuilder>";
            _typeNameTable[13] = "System.Text.StringBuilder";
            _typeNameTable[14] = "System.Collections.Generic.List`1<System.Collections.Generic.List`1<String>>";
            _typeNameTable[15] = "System.Collections.Generic.List`1<String>";
            _typeNameTable[16] = "Boolean";
            _typeNameTable[17] = "Microsoft.UI.Xaml.Visibility";
            _typeNameTable[18] = "Microsoft.UI.Xaml.Controls.SplitButton";
            _typeNameTable[19] = "Microsoft.UI.Xaml.Controls.ContentControl";
            _typeNameTable[20] = "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase";
            _typeNameTable[21] = "System.Windows.Input.ICommand";
            _typeNameTable[22] = "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem";
            _typeNameTable[23] = "Microsoft.UI.Xaml.Controls.MenuFlyoutItem";
            _typeNameTable[24] = "Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem";
            _typeNameTable[25] = "SubtitleTranscription.MainWindow";
            _typeNameTable[26] = "System.Action";
            _typeNameTable[27] = "System.MulticastDelegate";
            _typeNameTable[28] = "System.Delegate";
            _typeNameTable[29] = "SubtitleTranscription.UIManager.MainViewModel";
            _typeNameTable[30] = "SubtitleTranscription.UIManager.BindableBase";
            _typeNameTable[31] = "Microsoft.UI.Xaml.Thickness";
            _typeNameTable[32] = "Double";
            _typeNameTable[33] = "Microsoft.UI.Xaml.GridLength";
            _typeNameTable[34] = "Microsoft.UI.Xaml.GridUnitType";
            _typeNameTable[35] = "Windows.UI.Color";
            _typeNameTable[36] = "Byte";
            _typeNameTable[37] = "Microsoft.UI.Xaml.Controls.CheckBox";
            _typeNameTable[38] = "Microsoft.UI.Xaml.Controls.HyperlinkButton";
            _typeNameTable[39] = "Microsoft.UI.Xaml.Controls.Button";
            _typeNameTable[40] = "Microsoft.UI.Xaml.Controls.AnimatedIcon";
            _typeNameTable[41] = "Microsoft.UI.Xaml.Controls.IconElement";
            _typeNameTable[42] = "Microsoft.UI.Xaml.Controls.IAnimatedVisualSource2";
            _typeNameTable[43] = "Microsoft.UI.Xaml.Controls.IconSource";
            _typeNameTable[44] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[45] = "Microsoft.UI.Xaml.Controls.MenuFlyoutPresenter";
            _typeNameTable[46] = "Microsoft.UI.Xaml.Controls.AppBarToggleButton";
            _typeNameTable[47] = "Microsoft.UI.Xaml.Controls.ContentDialog";
            _typeNameTable[48] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[49] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";

            _typeTable = new global::System.Type[50];
            _typeTable[0] = typeof(global::SubtitleTranscription.DialogManager.ContentDialogContainer);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[2] = typeof(global::SubtitleTranscription.UserControls.SubtitleZone);
            _typeTable[3] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[4] = typeof(global::System.String);
            _typeTable[5] = typeof(global::System.Int32);
            _typeTable[6] = typeof(global::SubtitleTranscription.UserControls.SubtitleZoneType);
            _typeTable[7] = typeof(global::System.Enum);
            _typeTable[8] = typeof(global::System.ValueType);
            _typeTable[9] = typeof(global::System.Object);
            _typeTable[10] = typeof(global::SubtitleTranscription.UserControls.SubtitleWorkState);
            _typeTable[11] = typeof(global::SubtitleTranscription.Utils.DllHelper.LanguageType);
            _typeTable[12] = typeof(global::System.Collections.Generic.List<global::System.Text.StringBuilder>);
            _typeTable[13] = typeof(global::System.Text.StringBuilder);
            _typeTable[14] = typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::System.String>>);
            _typeTable[15] = typeof(global::System.Collections.Generic.List<global::System.String>);
            _typeTable[16] = typeof(global::System.Boolean);
            _typeTable[17] = typeof(global::Microsoft.UI.Xaml.Visibility);
            _typeTable[18] = typeof(global::Microsoft.UI.Xaml.Controls.SplitButton);
            _typeTable[19] = typeof(global::Microsoft.UI.Xaml.Controls.ContentControl);
            _typeTable[20] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase);
            _typeTable[21] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[22] = typeof(global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem);
            _typeTable[23] = typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem);
            _typeTable[24] = typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem);
            _typeTable[25] = typeof(global::SubtitleTranscription.MainWindow);
            _typeTable[26] = typeof(global::System.Action);
            _typeTable[27] = typeof(global::System.MulticastDelegate);
            _typeTable[28] = typeof(global::System.Delegate);
            _typeTable[29] = typeof(global::SubtitleTranscription.UIManager.MainViewModel);
            _typeTable[30] = typeof(global::SubtitleTranscription.UIManager.BindableBase);
            _typeTable[31] = typeof(global::Microsoft.UI.Xaml.Thickness);
            _typeTable[32] = typeof(global::System.Double);
            _typeTable[33] = typeof(global::Microsoft.UI.Xaml.GridLength);
            _typeTable[34] = typeof(global::Microsoft.UI.Xaml.GridUnitType);
            _typeTable[35] = typeof(global::Windows.UI.Color);
            _typeTable[36] = typeof(global::System.Byte);
            _typeTable[37] = typeof(global::Microsoft.UI.Xaml.Controls.CheckBox);
            _typeTable[38] = typeof(global::Microsoft.UI.Xaml.Controls.HyperlinkButton);
            _typeTable[39] = typeof(global::Microsoft.UI.Xaml.Controls.Button);
            _typeTable[40] = typeof(global::Microsoft.UI.Xaml.Controls.AnimatedIcon);
            _typeTable[41] = typeof(global::Microsoft.UI.Xaml.Controls.IconElement);
            _typeTable[42] = typeof(global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource2);
            _typeTable[43] = typeof(global::Microsoft.UI.Xaml.Controls.IconSource);
            _typeTable[44] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[45] = typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutPresenter);
            _typeTable[46] = typeof(global::Microsoft.UI.Xaml.Controls.AppBarToggleButton);
            _typeTable[47] = typeof(global::Microsoft.UI.Xaml.Controls.ContentDialog);
            _typeTable[48] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[49] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
        }
        int LookupTypeIndexByName(string typeName)
        {
            if(_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if(0 == global::System.String.CompareOrdinal(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }
        int LookupTypeIndexByType(global::System.Type type)
        {
            if(_typeTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeTable.Length; i++)
            {
                if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }
        // Activator methods
        object Activate_2_SubtitleZone() { return new global::SubtitleTranscription.UserControls.SubtitleZone(); }
        object Activate_12_List() { return new global::System.Collections.Generic.List<global::System.Text.StringBuilder>(); }
        object Activate_13_StringBuilder() { return new global::System.Text.StringBuilder(); }
        object Activate_14_List() { return new global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::System.String>>(); }
        object Activate_15_List() { return new global::System.Collections.Generic.List<global::System.String>(); }
        object Activate_18_SplitButton() { return new global::Microsoft.UI.Xaml.Controls.SplitButton(); }
        object Activate_22_RadioMenuFlyoutItem() { return new global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem(); }
        object Activate_25_MainWindow() { return new global::SubtitleTranscription.MainWindow(); }
        object Activate_40_AnimatedIcon() { return new global::Microsoft.UI.Xaml.Controls.AnimatedIcon(); }
        object Activate_48_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }
        // AddToVector methods
        void VectorAdd_12_List(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::System.Text.StringBuilder> collection = (global::System.Collections.Generic.ICollection<global::System.Text.StringBuilder>)instance;
            global::System.Text.StringBuilder newItem = (global::System.Text.StringBuilder)item;
            collection.Add(newItem);
        }
        void VectorAdd_14_List(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::System.Collections.Generic.List<global::System.String>> collection = (global::System.Collections.Generic.ICollection<global::System.Collections.Generic.List<global::System.String>>)instance;
            global::System.Collections.Generic.List<global::System.String> newItem = (global::System.Collections.Generic.List<global::System.String>)item;
            collection.Add(newItem);
        }
        void VectorAdd_15_List(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::System.String> collection = (global::System.Collections.Generic.ICollection<global::System.String>)instance;
            global::System.String newItem = (global::System.String)item;
            collection.Add(newItem);
        }
        void VectorAdd_49_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            global::Microsoft.UI.Xaml.Controls.TreeViewNode newItem = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)item;
            collection.Add(newItem);
        }

        global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {

            case 0:// SubtitleTranscription.DialogManager.ContentDialogContainer
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 1:// Microsoft.UI.Xaml.Window
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 2:// SubtitleTranscription.UserControls.SubtitleZone
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_2_SubtitleZone;
                userType.AddMemberName("PreOriginalTxt");
                userType.AddMemberName("NewOriginalTxt");
                userType.AddMemberName("PreTranslationTxt");
                userType.AddMemberName("NewTranslationTxt");
                userType.AddMemberName("ZoneFontSize");
                userType.AddMemberName("ZoneLineHeight");
                userType.AddMemberName("SubtitleZoneType");
                userType.AddMemberName("SubtitleWorkState");
                userType.AddMemberName("SubtitleZoneLanguage");
                userType.AddMemberName("OriginalSuspendTxt");
                userType.AddMemberName("TranslationSuspendTxt");
                userType.AddMemberName("PreOriginTxts");
                userType.AddMemberName("PreTranslationTxts");
                userType.AddMemberName("TimeTipLists");
                userType.AddMemberName("RollBackView");
                userType.AddMemberName("OriginVisible");
                userType.AddMemberName("TranslationVisible");
                userType.AddMemberName("HistoryOriginalTxt");
                userType.AddMemberName("HistoryTranslationTxt");
                userType.AddMemberName("OriginTxtZoneVisibility");
                userType.AddMemberName("OriginSuspendZoneVisibility");
                userType.AddMemberName("TranslationTxtZoneVisibility");
                userType.AddMemberName("TranslationSuspendZoneVisibility");
                userType.AddMemberName("TimeTipTxt");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 3:// Microsoft.UI.Xaml.Controls.UserControl
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 4:// String
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 5:// Int32
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 6:// SubtitleTranscription.UserControls.SubtitleZoneType
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("kOnlyShowOriginZone", global::SubtitleTranscription.UserControls.SubtitleZoneType.kOnlyShowOriginZone);
                userType.AddEnumValue("kOnlyShowTranslationZone", global::SubtitleTranscription.UserControls.SubtitleZoneType.kOnlyShowTranslationZone);
                userType.AddEnumValue("kShowBotnZones", global::SubtitleTranscription.UserControls.SubtitleZoneType.kShowBotnZones);

                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 7:// System.Enum
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                break;

            case 8:// System.ValueType
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 9:// Object
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 10:// SubtitleTranscription.UserControls.SubtitleWorkState
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("kListening", global::SubtitleTranscription.UserControls.SubtitleWorkState.kListening);
                userType.AddEnumValue("kSuspend", global::SubtitleTranscription.UserControls.SubtitleWorkState.kSuspend);
                userType.AddEnumValue("kWorking", global::SubtitleTranscription.UserControls.SubtitleWorkState.kWorking);
                userType.AddEnumValue("kNetError", global::SubtitleTranscription.UserControls.SubtitleWorkState.kNetError);
                userType.AddEnumValue("kMicError", global::SubtitleTranscription.UserControls.SubtitleWorkState.kMicError);

                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 11:// SubtitleTranscription.Utils.DllHelper.LanguageType
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("kZhcn", global::SubtitleTranscription.Utils.DllHelper.LanguageType.kZhcn);
                userType.AddEnumValue("kEnus", global::SubtitleTranscription.Utils.DllHelper.LanguageType.kEnus);

                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 12:// System.Collections.Generic.List<System.Text.StringBuilder>
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.CollectionAdd = VectorAdd_12_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 13:// System.Text.StringBuilder
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_13_StringBuilder;
                userType.AddMemberName("Capacity");
                userType.AddMemberName("Length");
                userType.AddMemberName("MaxCapacity");
                xamlType = userType;
                break;

            case 14:// System.Collections.Generic.List<System.Collections.Generic.List<System.String>>
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.CollectionAdd = VectorAdd_14_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 15:// System.Collections.Generic.List<System.String>
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_15_List;
                userType.CollectionAdd = VectorAdd_15_List;
                userType.AddMemberName("Capacity");
                userType.AddMemberName("Count");
                xamlType = userType;
                break;

            case 16:// Boolean
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 17:// Microsoft.UI.Xaml.Visibility
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 18:// Microsoft.UI.Xaml.Controls.SplitButton
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                userType.Activator = Activate_18_SplitButton;
                userType.AddMemberName("Flyout");
                userType.AddMemberName("Command");
                userType.AddMemberName("CommandParameter");
                xamlType = userType;
                break;

            case 19:// Microsoft.UI.Xaml.Controls.ContentControl
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 20:// Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 21:// System.Windows.Input.ICommand
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 22:// Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuFlyoutItem"));
                userType.Activator = Activate_22_RadioMenuFlyoutItem;
                userType.AddMemberName("GroupName");
                userType.AddMemberName("IsChecked");
                userType.AddMemberName("AreCheckStatesEnabled");
                xamlType = userType;
                break;

            case 23:// Microsoft.UI.Xaml.Controls.MenuFlyoutItem
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 24:// Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 25:// SubtitleTranscription.MainWindow
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                userType.Activator = Activate_25_MainWindow;
                userType.AddMemberName("WindowCloseCompleted");
                userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 26:// System.Action
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.MulticastDelegate"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 27:// System.MulticastDelegate
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Delegate"));
                break;

            case 28:// System.Delegate
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 29:// SubtitleTranscription.UIManager.MainViewModel
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("SubtitleTranscription.UIManager.BindableBase"));
                userType.SetIsReturnTypeStub();

                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 30:// SubtitleTranscription.UIManager.BindableBase
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));

                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 31:// Microsoft.UI.Xaml.Thickness
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.AddMemberName("Left");
                userType.AddMemberName("Top");
                userType.AddMemberName("Right");
                userType.AddMemberName("Bottom");
                xamlType = userType;
                break;

            case 32:// Double
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 33:// Microsoft.UI.Xaml.GridLength
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.AddMemberName("Value");
                userType.AddMemberName("GridUnitType");
                userType.AddMemberName("IsAbsolute");
                userType.AddMemberName("IsAuto");
                userType.AddMemberName("IsStar");
                xamlType = userType;
                break;

            case 34:// Microsoft.UI.Xaml.GridUnitType
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.GridUnitType.Auto);
                userType.AddEnumValue("Pixel", global::Microsoft.UI.Xaml.GridUnitType.Pixel);
                userType.AddEnumValue("Star", global::Microsoft.UI.Xaml.GridUnitType.Star);

                xamlType = userType;
                break;

            case 35:// Windows.UI.Color
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.AddMemberName("A");
                userType.AddMemberName("R");
                userType.AddMemberName("G");
                userType.AddMemberName("B");
                xamlType = userType;
                break;

            case 36:// Byte
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 37:// Microsoft.UI.Xaml.Controls.CheckBox
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 38:// Microsoft.UI.Xaml.Controls.HyperlinkButton
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 39:// Microsoft.UI.Xaml.Controls.Button
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 40:// Microsoft.UI.Xaml.Controls.AnimatedIcon
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.IconElement"));
                userType.Activator = Activate_40_AnimatedIcon;
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.AnimatedIcon.Source");
                userType.AddMemberName("Source");
                userType.AddMemberName("FallbackIconSource");
                userType.AddMemberName("MirroredWhenRightToLeft");
                userType.AddMemberName("State");
                xamlType = userType;
                break;

            case 41:// Microsoft.UI.Xaml.Controls.IconElement
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 42:// Microsoft.UI.Xaml.Controls.IAnimatedVisualSource2
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 43:// Microsoft.UI.Xaml.Controls.IconSource
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 44:// Microsoft.UI.Xaml.DependencyObject
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 45:// Microsoft.UI.Xaml.Controls.MenuFlyoutPresenter
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 46:// Microsoft.UI.Xaml.Controls.AppBarToggleButton
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 47:// Microsoft.UI.Xaml.Controls.ContentDialog
                xamlType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 48:// Microsoft.UI.Xaml.Controls.TreeViewNode
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.Activator = Activate_48_TreeViewNode;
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

            case 49:// System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.TreeViewNode>
                userType = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.CollectionAdd = VectorAdd_49_IList;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            }
            return xamlType;
        }

        global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    _otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp;
                    xmp = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    _otherProviders.Add(xmp);
                }
                return _otherProviders;
            }
        }
        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType returnValue = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType firstHit = null;
            foreach (var xmp in OtherProviders)
            {
                returnValue = xmp.GetXamlType(typeName);
                if (returnValue != null)
                {
                    if (returnValue.IsConstructible)
                    {
                        return returnValue;
                    }
                    firstHit = returnValue;
                }
            }
            return firstHit;
        }
        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType returnValue = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType firstHit = null;
            foreach (var xmp in OtherProviders)
            {
                returnValue = xmp.GetXamlType(type);
                if (returnValue != null)
                {
                    if (returnValue.IsConstructible)
                    {
                        return returnValue;
                    }
                    firstHit = returnValue;
                }
            }
            return firstHit;
        }

        // Property Getters 

        object get_0_SubtitleZone_PreOriginalTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.PreOriginalTxt;
        }
        // Property Setters 

        void set_0_SubtitleZone_PreOriginalTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.PreOriginalTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_1_SubtitleZone_NewOriginalTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.NewOriginalTxt;
        }
        // Property Setters 

        void set_1_SubtitleZone_NewOriginalTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.NewOriginalTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_2_SubtitleZone_PreTranslationTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.PreTranslationTxt;
        }
        // Property Setters 

        void set_2_SubtitleZone_PreTranslationTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.PreTranslationTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_3_SubtitleZone_NewTranslationTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.NewTranslationTxt;
        }
        // Property Setters 

        void set_3_SubtitleZone_NewTranslationTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.NewTranslationTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_4_SubtitleZone_ZoneFontSize(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.ZoneFontSize;
        }
        // Property Setters 

        void set_4_SubtitleZone_ZoneFontSize(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.ZoneFontSize = (global::System.Int32) Value;

        }
        // Property Getters 

        object get_5_SubtitleZone_ZoneLineHeight(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.ZoneLineHeight;
        }
        // Property Setters 

        void set_5_SubtitleZone_ZoneLineHeight(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.ZoneLineHeight = (global::System.Int32) Value;

        }
        // Property Getters 

        object get_6_SubtitleZone_SubtitleZoneType(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.SubtitleZoneType;
        }
        // Property Setters 

        void set_6_SubtitleZone_SubtitleZoneType(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.SubtitleZoneType = (global::SubtitleTranscription.UserControls.SubtitleZoneType) Value;

        }
        // Property Getters 

        object get_7_SubtitleZone_SubtitleWorkState(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.SubtitleWorkState;
        }
        // Property Setters 

        void set_7_SubtitleZone_SubtitleWorkState(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.SubtitleWorkState = (global::SubtitleTranscription.UserControls.SubtitleWorkState) Value;

        }
        // Property Getters 

        object get_8_SubtitleZone_SubtitleZoneLanguage(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.SubtitleZoneLanguage;
        }
        // Property Setters 

        void set_8_SubtitleZone_SubtitleZoneLanguage(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.SubtitleZoneLanguage = (global::SubtitleTranscription.Utils.DllHelper.LanguageType) Value;

        }
        // Property Getters 

        object get_9_SubtitleZone_OriginalSuspendTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.OriginalSuspendTxt;
        }
        // Property Setters 

        void set_9_SubtitleZone_OriginalSuspendTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.OriginalSuspendTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_10_SubtitleZone_TranslationSuspendTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TranslationSuspendTxt;
        }
        // Property Setters 

        void set_10_SubtitleZone_TranslationSuspendTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TranslationSuspendTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_11_SubtitleZone_PreOriginTxts(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.PreOriginTxts;
        }
        // Property Setters 

        void set_11_SubtitleZone_PreOriginTxts(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.PreOriginTxts = (global::System.Collections.Generic.List<global::System.Text.StringBuilder>) Value;

        }
        // Property Getters 

        object get_12_StringBuilder_Capacity(object instance)
        {
            global::System.Text.StringBuilder that = (global::System.Text.StringBuilder)instance;
            return that.Capacity;
        }
        // Property Setters 

        void set_12_StringBuilder_Capacity(object instance, object Value)
        {
            global::System.Text.StringBuilder that = (global::System.Text.StringBuilder)instance;
            that.Capacity = (global::System.Int32) Value;

        }
        // Property Getters 

        object get_13_StringBuilder_Length(object instance)
        {
            global::System.Text.StringBuilder that = (global::System.Text.StringBuilder)instance;
            return that.Length;
        }
        // Property Setters 

        void set_13_StringBuilder_Length(object instance, object Value)
        {
            global::System.Text.StringBuilder that = (global::System.Text.StringBuilder)instance;
            that.Length = (global::System.Int32) Value;

        }
        // Property Getters 

        object get_14_StringBuilder_MaxCapacity(object instance)
        {
            global::System.Text.StringBuilder that = (global::System.Text.StringBuilder)instance;
            return that.MaxCapacity;
        }
        // Property Getters 

        object get_15_SubtitleZone_PreTranslationTxts(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.PreTranslationTxts;
        }
        // Property Setters 

        void set_15_SubtitleZone_PreTranslationTxts(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.PreTranslationTxts = (global::System.Collections.Generic.List<global::System.Text.StringBuilder>) Value;

        }
        // Property Getters 

        object get_16_SubtitleZone_TimeTipLists(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TimeTipLists;
        }
        // Property Setters 

        void set_16_SubtitleZone_TimeTipLists(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TimeTipLists = (global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::System.String>>) Value;

        }
        // Property Getters 

        object get_17_List_Capacity(object instance)
        {
            global::System.Collections.Generic.List<global::System.String> that = (global::System.Collections.Generic.List<global::System.String>)instance;
            return that.Capacity;
        }
        // Property Setters 

        void set_17_List_Capacity(object instance, object Value)
        {
            global::System.Collections.Generic.List<global::System.String> that = (global::System.Collections.Generic.List<global::System.String>)instance;
            that.Capacity = (global::System.Int32) Value;

        }
        // Property Getters 

        object get_18_List_Count(object instance)
        {
            global::System.Collections.Generic.List<global::System.String> that = (global::System.Collections.Generic.List<global::System.String>)instance;
            return that.Count;
        }
        // Property Getters 

        object get_19_SubtitleZone_RollBackView(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.RollBackView;
        }
        // Property Setters 

        void set_19_SubtitleZone_RollBackView(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.RollBackView = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_20_SubtitleZone_OriginVisible(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.OriginVisible;
        }
        // Property Setters 

        void set_20_SubtitleZone_OriginVisible(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.OriginVisible = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_21_SubtitleZone_TranslationVisible(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TranslationVisible;
        }
        // Property Setters 

        void set_21_SubtitleZone_TranslationVisible(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TranslationVisible = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_22_SubtitleZone_HistoryOriginalTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.HistoryOriginalTxt;
        }
        // Property Setters 

        void set_22_SubtitleZone_HistoryOriginalTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.HistoryOriginalTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_23_SubtitleZone_HistoryTranslationTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.HistoryTranslationTxt;
        }
        // Property Setters 

        void set_23_SubtitleZone_HistoryTranslationTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.HistoryTranslationTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_24_SubtitleZone_OriginTxtZoneVisibility(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.OriginTxtZoneVisibility;
        }
        // Property Setters 

        void set_24_SubtitleZone_OriginTxtZoneVisibility(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.OriginTxtZoneVisibility = (global::Microsoft.UI.Xaml.Visibility) Value;

        }
        // Property Getters 

        object get_25_SubtitleZone_OriginSuspendZoneVisibility(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.OriginSuspendZoneVisibility;
        }
        // Property Setters 

        void set_25_SubtitleZone_OriginSuspendZoneVisibility(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.OriginSuspendZoneVisibility = (global::Microsoft.UI.Xaml.Visibility) Value;

        }
        // Property Getters 

        object get_26_SubtitleZone_TranslationTxtZoneVisibility(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TranslationTxtZoneVisibility;
        }
        // Property Setters 

        void set_26_SubtitleZone_TranslationTxtZoneVisibility(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TranslationTxtZoneVisibility = (global::Microsoft.UI.Xaml.Visibility) Value;

        }
        // Property Getters 

        object get_27_SubtitleZone_TranslationSuspendZoneVisibility(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TranslationSuspendZoneVisibility;
        }
        // Property Setters 

        void set_27_SubtitleZone_TranslationSuspendZoneVisibility(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TranslationSuspendZoneVisibility = (global::Microsoft.UI.Xaml.Visibility) Value;

        }
        // Property Getters 

        object get_28_SubtitleZone_TimeTipTxt(object instance)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            return that.TimeTipTxt;
        }
        // Property Setters 

        void set_28_SubtitleZone_TimeTipTxt(object instance, object Value)
        {
            global::SubtitleTranscription.UserControls.SubtitleZone that = (global::SubtitleTranscription.UserControls.SubtitleZone)instance;
            that.TimeTipTxt = (global::System.String) Value;

        }
        // Property Getters 

        object get_29_SplitButton_Flyout(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.Flyout;
        }
        // Property Setters 

        void set_29_SplitButton_Flyout(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.Flyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase) Value;

        }
        // Property Getters 

        object get_30_SplitButton_Command(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.Command;
        }
        // Property Setters 

        void set_30_SplitButton_Command(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.Command = (global::System.Windows.Input.ICommand) Value;

        }
        // Property Getters 

        object get_31_SplitButton_CommandParameter(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.CommandParameter;
        }
        // Property Setters 

        void set_31_SplitButton_CommandParameter(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.SplitButton that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.CommandParameter = (global::System.Object) Value;

        }
        // Property Getters 

        object get_32_RadioMenuFlyoutItem_GroupName(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            return that.GroupName;
        }
        // Property Setters 

        void set_32_RadioMenuFlyoutItem_GroupName(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            that.GroupName = (global::System.String) Value;

        }
        // Property Getters 

        object get_33_RadioMenuFlyoutItem_IsChecked(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            return that.IsChecked;
        }
        // Property Setters 

        void set_33_RadioMenuFlyoutItem_IsChecked(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            that.IsChecked = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_34_RadioMenuFlyoutItem_AreCheckStatesEnabled(object instance)
        {
            global::System.Object that = (global::System.Object)instance;
            return global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.GetAreCheckStatesEnabled((global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem) that);
        }
        // Property Setters 

        void set_34_RadioMenuFlyoutItem_AreCheckStatesEnabled(object instance, object Value)
        {
            global::System.Object that = (global::System.Object)instance;
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.SetAreCheckStatesEnabled((global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem)that, (global::System.Boolean) Value);

        }
        // Property Getters 

        object get_35_MainWindow_WindowCloseCompleted(object instance)
        {
            global::SubtitleTranscription.MainWindow that = (global::SubtitleTranscription.MainWindow)instance;
            return that.WindowCloseCompleted;
        }
        // Property Setters 

        void set_35_MainWindow_WindowCloseCompleted(object instance, object Value)
        {
            global::SubtitleTranscription.MainWindow that = (global::SubtitleTranscription.MainWindow)instance;
            that.WindowCloseCompleted = (global::System.Action) Value;

        }
        // Property Getters 

        object get_36_MainWindow_ViewModel(object instance)
        {
            global::SubtitleTranscription.MainWindow that = (global::SubtitleTranscription.MainWindow)instance;
            return that.ViewModel;
        }
        // Property Setters 

        void set_36_MainWindow_ViewModel(object instance, object Value)
        {
            global::SubtitleTranscription.MainWindow that = (global::SubtitleTranscription.MainWindow)instance;
            that.ViewModel = (global::SubtitleTranscription.UIManager.MainViewModel) Value;

        }
        // Property Getters 

        object get_37_Thickness_Left(object instance)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Left;
        }
        // Property Setters 

        void set_37_Thickness_Left(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Left = (global::System.Double) Value;

        }
        // Property Getters 

        object get_38_Thickness_Top(object instance)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Top;
        }
        // Property Setters 

        void set_38_Thickness_Top(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Top = (global::System.Double) Value;

        }
        // Property Getters 

        object get_39_Thickness_Right(object instance)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Right;
        }
        // Property Setters 

        void set_39_Thickness_Right(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Right = (global::System.Double) Value;

        }
        // Property Getters 

        object get_40_Thickness_Bottom(object instance)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Bottom;
        }
        // Property Setters 

        void set_40_Thickness_Bottom(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Bottom = (global::System.Double) Value;

        }
        // Property Getters 

        object get_41_GridLength_Value(object instance)
        {
            global::Microsoft.UI.Xaml.GridLength that = (global::Microsoft.UI.Xaml.GridLength)instance;
            return that.Value;
        }
        // Property Getters 

        object get_42_GridLength_GridUnitType(object instance)
        {
            global::Microsoft.UI.Xaml.GridLength that = (global::Microsoft.UI.Xaml.GridLength)instance;
            return that.GridUnitType;
        }
        // Property Getters 

        object get_43_GridLength_IsAbsolute(object instance)
        {
            global::Microsoft.UI.Xaml.GridLength that = (global::Microsoft.UI.Xaml.GridLength)instance;
            return that.IsAbsolute;
        }
        // Property Getters 

        object get_44_GridLength_IsAuto(object instance)
        {
            global::Microsoft.UI.Xaml.GridLength that = (global::Microsoft.UI.Xaml.GridLength)instance;
            return that.IsAuto;
        }
        // Property Getters 

        object get_45_GridLength_IsStar(object instance)
        {
            global::Microsoft.UI.Xaml.GridLength that = (global::Microsoft.UI.Xaml.GridLength)instance;
            return that.IsStar;
        }
        // Property Getters 

        object get_46_Color_A(object instance)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            return that.A;
        }
        // Property Setters 

        void set_46_Color_A(object instance, object Value)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            that.A = (global::System.Byte) Value;

        }
        // Property Getters 

        object get_47_Color_R(object instance)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            return that.R;
        }
        // Property Setters 

        void set_47_Color_R(object instance, object Value)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            that.R = (global::System.Byte) Value;

        }
        // Property Getters 

        object get_48_Color_G(object instance)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            return that.G;
        }
        // Property Setters 

        void set_48_Color_G(object instance, object Value)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            that.G = (global::System.Byte) Value;

        }
        // Property Getters 

        object get_49_Color_B(object instance)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            return that.B;
        }
        // Property Setters 

        void set_49_Color_B(object instance, object Value)
        {
            global::Windows.UI.Color that = (global::Windows.UI.Color)instance;
            that.B = (global::System.Byte) Value;

        }
        // Property Getters 

        object get_50_AnimatedIcon_Source(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            return that.Source;
        }
        // Property Setters 

        void set_50_AnimatedIcon_Source(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            that.Source = (global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource2) Value;

        }
        // Property Getters 

        object get_51_AnimatedIcon_FallbackIconSource(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            return that.FallbackIconSource;
        }
        // Property Setters 

        void set_51_AnimatedIcon_FallbackIconSource(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            that.FallbackIconSource = (global::Microsoft.UI.Xaml.Controls.IconSource) Value;

        }
        // Property Getters 

        object get_52_AnimatedIcon_MirroredWhenRightToLeft(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            return that.MirroredWhenRightToLeft;
        }
        // Property Setters 

        void set_52_AnimatedIcon_MirroredWhenRightToLeft(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon that = (global::Microsoft.UI.Xaml.Controls.AnimatedIcon)instance;
            that.MirroredWhenRightToLeft = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_53_AnimatedIcon_State(object instance)
        {
            global::System.Object that = (global::System.Object)instance;
            return global::Microsoft.UI.Xaml.Controls.AnimatedIcon.GetState((global::Microsoft.UI.Xaml.DependencyObject) that);
        }
        // Property Setters 

        void set_53_AnimatedIcon_State(object instance, object Value)
        {
            global::System.Object that = (global::System.Object)instance;
            global::Microsoft.UI.Xaml.Controls.AnimatedIcon.SetState((global::Microsoft.UI.Xaml.DependencyObject)that, (global::System.String) Value);

        }
        // Property Getters 

        object get_54_TreeViewNode_Children(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Children;
        }
        // Property Getters 

        object get_55_TreeViewNode_Content(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Content;
        }
        // Property Setters 

        void set_55_TreeViewNode_Content(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.Content = (global::System.Object) Value;

        }
        // Property Getters 

        object get_56_TreeViewNode_Depth(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Depth;
        }
        // Property Getters 

        object get_57_TreeViewNode_HasChildren(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasChildren;
        }
        // Property Getters 

        object get_58_TreeViewNode_HasUnrealizedChildren(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasUnrealizedChildren;
        }
        // Property Setters 

        void set_58_TreeViewNode_HasUnrealizedChildren(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.HasUnrealizedChildren = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_59_TreeViewNode_IsExpanded(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.IsExpanded;
        }
        // Property Setters 

        void set_59_TreeViewNode_IsExpanded(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.IsExpanded = (global::System.Boolean) Value;

        }
        // Property Getters 

        object get_60_TreeViewNode_Parent(object instance)
        {
            global::Microsoft.UI.Xaml.Controls.TreeViewNode that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Parent;
        }
        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember xamlMember = null;
            global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType userType;
            switch (longMemberName)
            {

            case "SubtitleTranscription.UserControls.SubtitleZone.PreOriginalTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "PreOriginalTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_SubtitleZone_PreOriginalTxt;
                xamlMember.Setter = set_0_SubtitleZone_PreOriginalTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.NewOriginalTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "NewOriginalTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_1_SubtitleZone_NewOriginalTxt;
                xamlMember.Setter = set_1_SubtitleZone_NewOriginalTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.PreTranslationTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "PreTranslationTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_2_SubtitleZone_PreTranslationTxt;
                xamlMember.Setter = set_2_SubtitleZone_PreTranslationTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.NewTranslationTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "NewTranslationTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_3_SubtitleZone_NewTranslationTxt;
                xamlMember.Setter = set_3_SubtitleZone_NewTranslationTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.ZoneFontSize":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "ZoneFontSize", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_4_SubtitleZone_ZoneFontSize;
                xamlMember.Setter = set_4_SubtitleZone_ZoneFontSize;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.ZoneLineHeight":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "ZoneLineHeight", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_5_SubtitleZone_ZoneLineHeight;
                xamlMember.Setter = set_5_SubtitleZone_ZoneLineHeight;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.SubtitleZoneType":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "SubtitleZoneType", "SubtitleTranscription.UserControls.SubtitleZoneType");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_6_SubtitleZone_SubtitleZoneType;
                xamlMember.Setter = set_6_SubtitleZone_SubtitleZoneType;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.SubtitleWorkState":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "SubtitleWorkState", "SubtitleTranscription.UserControls.SubtitleWorkState");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_7_SubtitleZone_SubtitleWorkState;
                xamlMember.Setter = set_7_SubtitleZone_SubtitleWorkState;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.SubtitleZoneLanguage":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "SubtitleZoneLanguage", "SubtitleTranscription.Utils.DllHelper.LanguageType");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_8_SubtitleZone_SubtitleZoneLanguage;
                xamlMember.Setter = set_8_SubtitleZone_SubtitleZoneLanguage;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.OriginalSuspendTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "OriginalSuspendTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_9_SubtitleZone_OriginalSuspendTxt;
                xamlMember.Setter = set_9_SubtitleZone_OriginalSuspendTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TranslationSuspendTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TranslationSuspendTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_10_SubtitleZone_TranslationSuspendTxt;
                xamlMember.Setter = set_10_SubtitleZone_TranslationSuspendTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.PreOriginTxts":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "PreOriginTxts", "System.Collections.Generic.List`1<System.Text.StringBuilder>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_11_SubtitleZone_PreOriginTxts;
                xamlMember.Setter = set_11_SubtitleZone_PreOriginTxts;
                break;

            case "System.Text.StringBuilder.Capacity":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("System.Text.StringBuilder");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Capacity", "Int32");
                xamlMember.Getter = get_12_StringBuilder_Capacity;
                xamlMember.Setter = set_12_StringBuilder_Capacity;
                break;

            case "System.Text.StringBuilder.Length":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("System.Text.StringBuilder");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Length", "Int32");
                xamlMember.Getter = get_13_StringBuilder_Length;
                xamlMember.Setter = set_13_StringBuilder_Length;
                break;

            case "System.Text.StringBuilder.MaxCapacity":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("System.Text.StringBuilder");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "MaxCapacity", "Int32");
                xamlMember.Getter = get_14_StringBuilder_MaxCapacity;
                xamlMember.SetIsReadOnly();
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.PreTranslationTxts":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "PreTranslationTxts", "System.Collections.Generic.List`1<System.Text.StringBuilder>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_15_SubtitleZone_PreTranslationTxts;
                xamlMember.Setter = set_15_SubtitleZone_PreTranslationTxts;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TimeTipLists":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TimeTipLists", "System.Collections.Generic.List`1<System.Collections.Generic.List`1<String>>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_16_SubtitleZone_TimeTipLists;
                xamlMember.Setter = set_16_SubtitleZone_TimeTipLists;
                break;

            case "System.Collections.Generic.List`1<String>.Capacity":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("System.Collections.Generic.List`1<String>");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Capacity", "Int32");
                xamlMember.Getter = get_17_List_Capacity;
                xamlMember.Setter = set_17_List_Capacity;
                break;

            case "System.Collections.Generic.List`1<String>.Count":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("System.Collections.Generic.List`1<String>");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Count", "Int32");
                xamlMember.Getter = get_18_List_Count;
                xamlMember.SetIsReadOnly();
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.RollBackView":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "RollBackView", "Boolean");
                xamlMember.Getter = get_19_SubtitleZone_RollBackView;
                xamlMember.Setter = set_19_SubtitleZone_RollBackView;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.OriginVisible":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "OriginVisible", "Boolean");
                xamlMember.Getter = get_20_SubtitleZone_OriginVisible;
                xamlMember.Setter = set_20_SubtitleZone_OriginVisible;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TranslationVisible":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TranslationVisible", "Boolean");
                xamlMember.Getter = get_21_SubtitleZone_TranslationVisible;
                xamlMember.Setter = set_21_SubtitleZone_TranslationVisible;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.HistoryOriginalTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "HistoryOriginalTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_22_SubtitleZone_HistoryOriginalTxt;
                xamlMember.Setter = set_22_SubtitleZone_HistoryOriginalTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.HistoryTranslationTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "HistoryTranslationTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_23_SubtitleZone_HistoryTranslationTxt;
                xamlMember.Setter = set_23_SubtitleZone_HistoryTranslationTxt;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.OriginTxtZoneVisibility":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "OriginTxtZoneVisibility", "Microsoft.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_24_SubtitleZone_OriginTxtZoneVisibility;
                xamlMember.Setter = set_24_SubtitleZone_OriginTxtZoneVisibility;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.OriginSuspendZoneVisibility":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "OriginSuspendZoneVisibility", "Microsoft.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_25_SubtitleZone_OriginSuspendZoneVisibility;
                xamlMember.Setter = set_25_SubtitleZone_OriginSuspendZoneVisibility;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TranslationTxtZoneVisibility":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TranslationTxtZoneVisibility", "Microsoft.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_26_SubtitleZone_TranslationTxtZoneVisibility;
                xamlMember.Setter = set_26_SubtitleZone_TranslationTxtZoneVisibility;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TranslationSuspendZoneVisibility":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TranslationSuspendZoneVisibility", "Microsoft.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_27_SubtitleZone_TranslationSuspendZoneVisibility;
                xamlMember.Setter = set_27_SubtitleZone_TranslationSuspendZoneVisibility;
                break;

            case "SubtitleTranscription.UserControls.SubtitleZone.TimeTipTxt":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.UserControls.SubtitleZone");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "TimeTipTxt", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_28_SubtitleZone_TimeTipTxt;
                xamlMember.Setter = set_28_SubtitleZone_TimeTipTxt;
                break;

            case "Microsoft.UI.Xaml.Controls.SplitButton.Flyout":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Flyout", "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_29_SplitButton_Flyout;
                xamlMember.Setter = set_29_SplitButton_Flyout;
                break;

            case "Microsoft.UI.Xaml.Controls.SplitButton.Command":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Command", "System.Windows.Input.ICommand");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_30_SplitButton_Command;
                xamlMember.Setter = set_30_SplitButton_Command;
                break;

            case "Microsoft.UI.Xaml.Controls.SplitButton.CommandParameter":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "CommandParameter", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_31_SplitButton_CommandParameter;
                xamlMember.Setter = set_31_SplitButton_CommandParameter;
                break;

            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.GroupName":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "GroupName", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_32_RadioMenuFlyoutItem_GroupName;
                xamlMember.Setter = set_32_RadioMenuFlyoutItem_GroupName;
                break;

            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.IsChecked":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "IsChecked", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_33_RadioMenuFlyoutItem_IsChecked;
                xamlMember.Setter = set_33_RadioMenuFlyoutItem_IsChecked;
                break;

            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.AreCheckStatesEnabled":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "AreCheckStatesEnabled", "Boolean");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem");
                xamlMember.SetIsDependencyProperty();
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_34_RadioMenuFlyoutItem_AreCheckStatesEnabled;
                xamlMember.Setter = set_34_RadioMenuFlyoutItem_AreCheckStatesEnabled;
                break;

            case "SubtitleTranscription.MainWindow.WindowCloseCompleted":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.MainWindow");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "WindowCloseCompleted", "System.Action");
                xamlMember.Getter = get_35_MainWindow_WindowCloseCompleted;
                xamlMember.Setter = set_35_MainWindow_WindowCloseCompleted;
                break;

            case "SubtitleTranscription.MainWindow.ViewModel":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("SubtitleTranscription.MainWindow");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "ViewModel", "SubtitleTranscription.UIManager.MainViewModel");
                xamlMember.Getter = get_36_MainWindow_ViewModel;
                xamlMember.Setter = set_36_MainWindow_ViewModel;
                break;

            case "Microsoft.UI.Xaml.Thickness.Left":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Left", "Double");
                xamlMember.Getter = get_37_Thickness_Left;
                xamlMember.Setter = set_37_Thickness_Left;
                break;

            case "Microsoft.UI.Xaml.Thickness.Top":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Top", "Double");
                xamlMember.Getter = get_38_Thickness_Top;
                xamlMember.Setter = set_38_Thickness_Top;
                break;

            case "Microsoft.UI.Xaml.Thickness.Right":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Right", "Double");
                xamlMember.Getter = get_39_Thickness_Right;
                xamlMember.Setter = set_39_Thickness_Right;
                break;

            case "Microsoft.UI.Xaml.Thickness.Bottom":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Bottom", "Double");
                xamlMember.Getter = get_40_Thickness_Bottom;
                xamlMember.Setter = set_40_Thickness_Bottom;
                break;

            case "Microsoft.UI.Xaml.GridLength.Value":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Value", "Double");
                xamlMember.Getter = get_41_GridLength_Value;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.GridLength.GridUnitType":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "GridUnitType", "Microsoft.UI.Xaml.GridUnitType");
                xamlMember.Getter = get_42_GridLength_GridUnitType;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.GridLength.IsAbsolute":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "IsAbsolute", "Boolean");
                xamlMember.Getter = get_43_GridLength_IsAbsolute;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.GridLength.IsAuto":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "IsAuto", "Boolean");
                xamlMember.Getter = get_44_GridLength_IsAuto;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.GridLength.IsStar":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.GridLength");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "IsStar", "Boolean");
                xamlMember.Getter = get_45_GridLength_IsStar;
                xamlMember.SetIsReadOnly();
                break;

            case "Windows.UI.Color.A":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "A", "Byte");
                xamlMember.Getter = get_46_Color_A;
                xamlMember.Setter = set_46_Color_A;
                break;

            case "Windows.UI.Color.R":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "R", "Byte");
                xamlMember.Getter = get_47_Color_R;
                xamlMember.Setter = set_47_Color_R;
                break;

            case "Windows.UI.Color.G":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "G", "Byte");
                xamlMember.Getter = get_48_Color_G;
                xamlMember.Setter = set_48_Color_G;
                break;

            case "Windows.UI.Color.B":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "B", "Byte");
                xamlMember.Getter = get_49_Color_B;
                xamlMember.Setter = set_49_Color_B;
                break;

            case "Microsoft.UI.Xaml.Controls.AnimatedIcon.Source":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedIcon");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Source", "Microsoft.UI.Xaml.Controls.IAnimatedVisualSource2");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_50_AnimatedIcon_Source;
                xamlMember.Setter = set_50_AnimatedIcon_Source;
                break;

            case "Microsoft.UI.Xaml.Controls.AnimatedIcon.FallbackIconSource":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedIcon");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "FallbackIconSource", "Microsoft.UI.Xaml.Controls.IconSource");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_51_AnimatedIcon_FallbackIconSource;
                xamlMember.Setter = set_51_AnimatedIcon_FallbackIconSource;
                break;

            case "Microsoft.UI.Xaml.Controls.AnimatedIcon.MirroredWhenRightToLeft":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedIcon");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "MirroredWhenRightToLeft", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_52_AnimatedIcon_MirroredWhenRightToLeft;
                xamlMember.Setter = set_52_AnimatedIcon_MirroredWhenRightToLeft;
                break;

            case "Microsoft.UI.Xaml.Controls.AnimatedIcon.State":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedIcon");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "State", "String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                xamlMember.SetIsDependencyProperty();
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_53_AnimatedIcon_State;
                xamlMember.Setter = set_53_AnimatedIcon_State;
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                xamlMember.Getter = get_54_TreeViewNode_Children;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Content", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_55_TreeViewNode_Content;
                xamlMember.Setter = set_55_TreeViewNode_Content;
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Depth", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_56_TreeViewNode_Depth;
                xamlMember.SetIsReadOnly();
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "HasChildren", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_57_TreeViewNode_HasChildren;
                xamlMember.SetIsReadOnly();
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "HasUnrealizedChildren", "Boolean");
                xamlMember.Getter = get_58_TreeViewNode_HasUnrealizedChildren;
                xamlMember.Setter = set_58_TreeViewNode_HasUnrealizedChildren;
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "IsExpanded", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_59_TreeViewNode_IsExpanded;
                xamlMember.Setter = set_59_TreeViewNode_IsExpanded;
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                userType = (global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::SubtitleTranscriptor.SubtitleTranscriptor_XamlTypeInfo.XamlMember(this,  "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember.Getter = get_60_TreeViewNode_Parent;
                xamlMember.SetIsReadOnly();
                break;

            }
            return xamlMember;
        }
    }
}




#pragma warning restore 1591
