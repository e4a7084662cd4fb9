namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using System;
    using System.ComponentModel;
    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// An element whose hosted control's properties the running graphic reads and writes as data.
    /// The subscription manager keeps the registered sources and has them look for changed values
    /// on each scan; a changed property is reported through PropertyValueChanged.
    /// </summary>
    public interface IaaRuntimePropertyProvider
    {
        aaControlPropertyInfo[] Properties { get; }

        aaControlPropertyInfo[] FlatProperties { get; }

        aaControlPropertyInfo[] BrowseableProperties { get; }

        aaControlPropertyInfo this[string name] { get; }

        Object RootValue { get; }

        bool RegisterForPropertyChange(string name);

        void CheckForPropertyChanges();

        aaData GetPropertyValue(string name, aaDataType preferredtype);

        bool SetPropertyValue(string name, aaData value);

        event PropertyChangedEventHandler PropertyValueChanged;
    }
}
