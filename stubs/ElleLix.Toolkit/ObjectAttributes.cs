// Stand-in for the platform's object-toolkit SDK: the attributes that declare an object to the platform,
// which reads them by reflection. They only hold the values they are given.
using System;

namespace ElleLix.Toolkit.ObjectAttributes
{
    public enum ADependentFileEnum { GAC_X86, RUNTIME_X86 }

    public enum ADependentFileTypeEnum { GAC }

    [AttributeUsage(AttributeTargets.Class)]
    public class AObject : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class IDEBehavior : Attribute { }

    /// <summary>A class attribute that holds one value.</summary>
    public abstract class ValueAttribute : Attribute
    {
        protected ValueAttribute(object value) { Value = value; }

        public object Value { get; }
    }

    public class Dictionary : ValueAttribute { public Dictionary(string fileName) : base(fileName) { } }
    public class ConfigtimeCLSID : ValueAttribute { public ConfigtimeCLSID(string clsid) : base(clsid) { } }
    public class RuntimeCLSID : ValueAttribute { public RuntimeCLSID(string clsid) : base(clsid) { } }
    public class MajorVersion : ValueAttribute { public MajorVersion(int version) : base(version) { } }
    public class MinorVersion : ValueAttribute { public MinorVersion(int version) : base(version) { } }
    public class MinIASVersion : ValueAttribute { public MinIASVersion(string version) : base(version) { } }
    public class Migrate : ValueAttribute { public Migrate(string versions) : base(versions) { } }
    public class Name : ValueAttribute { public Name(string name) : base(name) { } }
    public class Vendor : ValueAttribute { public Vendor(string vendor) : base(vendor) { } }
    public class ShortDescription : ValueAttribute { public ShortDescription(string description) : base(description) { } }
    public class ToolsetName : ValueAttribute { public ToolsetName(string toolset) : base(toolset) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AReusablePrimitiveRef : Attribute
    {
        public AReusablePrimitiveRef(string file, string internalName, string externalName, bool isVirtual)
        {
            File = file;
            InternalName = internalName;
            ExternalName = externalName;
            IsVirtual = isVirtual;
        }

        public string File { get; }
        public string InternalName { get; }
        public string ExternalName { get; }
        public bool IsVirtual { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ADependentFile : Attribute
    {
        public ADependentFile(string path, string vendor, ADependentFileEnum kind, ADependentFileTypeEnum type, bool register)
        {
            Path = path;
            Vendor = vendor;
            Kind = kind;
            Type = type;
            Register = register;
        }

        public string Path { get; }
        public string Vendor { get; }
        public ADependentFileEnum Kind { get; }
        public ADependentFileTypeEnum Type { get; }
        public bool Register { get; }
    }
}

namespace ElleLix.Toolkit.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AAttrName : ObjectAttributes.ValueAttribute { public AAttrName(string name) : base(name) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class AAttrCategory : ObjectAttributes.ValueAttribute { public AAttrCategory(Core.MxAttributeCategory category) : base(category) { } }
}

namespace ElleLix.Toolkit.Events
{
    /// <summary>Marks an object that raises platform events.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class Events : Attribute { }
}
