namespace ElleLix.Visualization.GraphicLibraryPublic
{
    using System.Collections.Generic;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// A client control that knows it is hosted in a graphic: it saves and loads its own
    /// configuration, compiles it, hands out its expressions and translatable strings, and
    /// offers custom configuration pages.
    /// </summary>
    public interface IWellKnownClientControl
    {
        void Save(WKCCBinaryWriter writer);

        void Load(WKCCBinaryReader reader);

        void Save(XmlDocument doc, XmlNode node);

        void Load(XmlNode node);

        void Compile(aaCompiledData compiledData);

        bool HasErrors { get; }

        bool HasLocalizableContent { get; }

        void GetLocalizedContent(out Dictionary<int, string> locale);

        void SetLocalizedContent(Dictionary<int, string> locale);

        void GetStringsForSubstitution(out List<int> list);

        void GetExpressions(out List<IExpression> expressions);

        ICustomConfigurationData[] CustomConfigurations { get; }
    }
}
