// STAND-IN for the helper types that the WinUI XAML compiler (Windows only) writes next to a project's
// XamlTypeInfoProvider: XamlSystemBaseType, XamlUserType, XamlMember and the public XamlMetaDataProvider.
// Off Windows, WinUIXamlStub.targets copies this file into obj/ with the placeholder namespace below
// replaced by the project's WinUIXamlTypeInfoNamespace, so that the project's decompiled XamlTypeInfo file compiles.
// The types answer type and member look-ups from the tables of that XamlTypeInfoProvider.
#pragma warning disable
namespace XamlStubTypeInfoNamespace
{
    using System;
    using System.Collections.Generic;
    using Microsoft.UI.Xaml.Markup;

#if !XAMLSTUB_OWN_PROVIDER
    /// <summary>The XAML metadata of this assembly, asked by the application's own provider
    /// (left out where the project's XamlTypeInfo file holds its own: XAMLSTUB_OWN_PROVIDER).</summary>
    public sealed partial class XamlMetaDataProvider : IXamlMetadataProvider
    {
        private XamlTypeInfoProvider _provider;

        private XamlTypeInfoProvider Provider => _provider ??= new XamlTypeInfoProvider();

        public IXamlType GetXamlType(Type type) => Provider.GetXamlTypeByType(type);

        public IXamlType GetXamlType(string fullName) => Provider.GetXamlTypeByName(fullName);

        public XmlnsDefinition[] GetXmlnsDefinitions() => new XmlnsDefinition[0];
    }
#endif

    /// <summary>A platform type: only its name and runtime type are known here.</summary>
    internal class XamlSystemBaseType : IXamlType
    {
        private readonly string _fullName;
        private readonly Type _underlyingType;

        public XamlSystemBaseType(string fullName, Type underlyingType)
        {
            _fullName = fullName;
            _underlyingType = underlyingType;
        }

        public string FullName => _fullName;
        public Type UnderlyingType => _underlyingType;
        public virtual IXamlType BaseType => throw new NotImplementedException();
        public virtual IXamlMember ContentProperty => throw new NotImplementedException();
        public virtual bool IsArray => throw new NotImplementedException();
        public virtual bool IsCollection => throw new NotImplementedException();
        public virtual bool IsConstructible => throw new NotImplementedException();
        public virtual bool IsDictionary => throw new NotImplementedException();
        public virtual bool IsMarkupExtension => throw new NotImplementedException();
        public virtual bool IsBindable => throw new NotImplementedException();
        public virtual IXamlType ItemType => throw new NotImplementedException();
        public virtual IXamlType KeyType => throw new NotImplementedException();
        public virtual IXamlType BoxedType => throw new NotImplementedException();
        public virtual IXamlMember GetMember(string name) => throw new NotImplementedException();
        public virtual object ActivateInstance() => throw new NotImplementedException();
        public virtual void AddToMap(object instance, object key, object item) => throw new NotImplementedException();
        public virtual void AddToVector(object instance, object item) => throw new NotImplementedException();
        public virtual void RunInitializer() => throw new NotImplementedException();
        public virtual object CreateFromString(string input) => throw new NotImplementedException();
    }

    /// <summary>A type of this assembly (or one it uses) described by the provider's tables.</summary>
    internal class XamlUserType : XamlSystemBaseType
    {
        private readonly XamlTypeInfoProvider _provider;
        private readonly IXamlType _baseType;
        private readonly List<string> _memberNames = new List<string>();
        private readonly Dictionary<string, object> _enumValues = new Dictionary<string, object>();
        private string _contentPropertyName;
        private bool _isBindable;

        public XamlUserType(XamlTypeInfoProvider provider, string fullName, Type fullType, IXamlType baseType)
            : base(fullName, fullType)
        {
            _provider = provider;
            _baseType = baseType;
        }

        public Func<object> Activator { get; set; }
        public Action<object, object> CollectionAdd { get; set; }
        public Action<object, object, object> DictionaryAdd { get; set; }
        public bool IsReturnTypeStub { get; private set; }
        public bool IsLocalType { get; private set; }

        public override IXamlType BaseType => _baseType;
        public override bool IsArray => false;
        public override bool IsCollection => CollectionAdd != null;
        public override bool IsConstructible => Activator != null;
        public override bool IsDictionary => DictionaryAdd != null;
        public override bool IsMarkupExtension => false;
        public override bool IsBindable => _isBindable;
        public override IXamlType ItemType => null;
        public override IXamlType KeyType => null;
        public override IXamlType BoxedType => null;
        public override IXamlMember ContentProperty =>
            _contentPropertyName == null ? null : _provider.GetMemberByLongName(_contentPropertyName);

        public override IXamlMember GetMember(string name) =>
            _memberNames.Contains(name) ? _provider.GetMemberByLongName(FullName + "." + name) : _baseType?.GetMember(name);

        public override object ActivateInstance() => Activator();
        public override void AddToVector(object instance, object item) => CollectionAdd(instance, item);
        public override void AddToMap(object instance, object key, object item) => DictionaryAdd(instance, key, item);
        public override void RunInitializer() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UnderlyingType.TypeHandle);

        /// <summary>Enum values by name; "A, B" combines flags.</summary>
        public override object CreateFromString(string input)
        {
            if (_enumValues.Count == 0)
            {
                throw new NotSupportedException(FullName);
            }
            long value = 0;
            foreach (string part in input.Split(','))
            {
                string name = part.Trim();
                value |= _enumValues.TryGetValue(name, out object item) ? Convert.ToInt64(item) : long.Parse(name);
            }
            return Enum.ToObject(UnderlyingType, value);
        }

        public void AddMemberName(string shortName) => _memberNames.Add(shortName);
        public void AddEnumValue(string name, object value) => _enumValues[name] = value;
        public void SetContentPropertyName(string contentPropertyName) => _contentPropertyName = contentPropertyName;
        public void SetIsReturnTypeStub() => IsReturnTypeStub = true;
        public void SetIsLocalType() => IsLocalType = true;
        public void SetIsBindable() => _isBindable = true;
    }

    /// <summary>A property of a XamlUserType, read and written through the provider's getters and setters.</summary>
    internal class XamlMember : IXamlMember
    {
        private readonly XamlTypeInfoProvider _provider;
        private readonly string _typeName;
        private string _targetTypeName;

        public XamlMember(XamlTypeInfoProvider provider, string name, string typeName)
        {
            _provider = provider;
            Name = name;
            _typeName = typeName;
        }

        public Func<object, object> Getter { get; set; }
        public Action<object, object> Setter { get; set; }
        public string Name { get; }
        public bool IsAttachable { get; private set; }
        public bool IsDependencyProperty { get; private set; }
        public bool IsReadOnly { get; private set; }
        public IXamlType Type => _provider.GetXamlTypeByName(_typeName);
        public IXamlType TargetType => _provider.GetXamlTypeByName(_targetTypeName);

        public object GetValue(object instance) => Getter(instance);

        public void SetValue(object instance, object value)
        {
            if (Setter == null)
            {
                throw new InvalidOperationException(Name + " is read-only");
            }
            Setter(instance, value);
        }

        public void SetTargetTypeName(string targetTypeName) => _targetTypeName = targetTypeName;
        public void SetIsAttachable() => IsAttachable = true;
        public void SetIsDependencyProperty() => IsDependencyProperty = true;
        public void SetIsReadOnly() => IsReadOnly = true;
    }
}
