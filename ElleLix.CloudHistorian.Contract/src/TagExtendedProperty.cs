namespace ElleLix.CloudHistorian.Contract
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// Define supported data type enum
    /// </summary>
    public enum TagExtendedPropertyDataType
    {
        /// <summary>
        /// string data type
        /// </summary>
        String = 0,

        /// <summary>
        /// Int16 data type
        /// </summary>
        Int16,

        /// <summary>
        /// Int32 data type
        /// </summary>
        Int32,

        /// <summary>
        /// Int64 data type
        /// </summary>
        Int64,

        /// <summary>
        /// double data type
        /// </summary>
        Double,

        /// <summary>
        /// boolean data type
        /// </summary>
        Boolean,

        /// <summary>
        /// DateTimeOffset data type
        /// </summary>
        DateTimeOffset,

        /// <summary>
        /// Guid data type
        /// </summary>
        Guid,

        /// <summary>
        /// Geography data type
        /// </summary>
        Geography,

        /// <summary>
        /// Geometry data type
        /// </summary>
        Geometry
    }

    /// <summary>
    /// Define tag extended property
    /// </summary>
    [DataContract(Name = "TEP", Namespace = "NCH")]
    [KnownType(typeof(DateTimeOffset))]
    public class TagExtendedProperty
    {
        /// <summary>
        /// the property name
        /// </summary>
        [DataMember(Name = "pn")]
        public string PropertyName { get; set; }

        /// <summary>
        /// the property data type
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "Backward comptability")]
        [DataMember(Name = "pt")]
        public TagExtendedPropertyDataType Type { get; set; }

        /// <summary>
        /// the value for this TagExtendedProperty
        /// It supports
        /// decimal,
        /// double, 
        /// float, 
        /// bool, 
        /// int, 
        /// long, 
        /// short, 
        /// uint, 
        /// ulong, 
        /// ushort, 
        /// string, 
        /// Guid, 
        /// DateTimeOffset, 
        /// Geometry Types, 
        /// Geography Types    
        /// </summary>
        [DataMember(Name = "pv")]
        public object Value { get; set; }

        /// <summary>
        /// to mark the flag for faceting for this property, it only contains
        /// boolean / datetimeoffset / guid / Geography / Geometry / numeric / string types
        /// If null, the default value defined in service side will be used
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Facetable")]
        [DataMember(Name = "pf")]
        public bool? Facetable { get; set; }

        /// <summary>
        /// to mark the flag for searchable for this property
        /// If null, the default value defined in service side will be used
        /// </summary>
        [DataMember(Name = "ps")]
        public bool? Searchable { get; set; }

        /// <summary>
        /// to mark the flag for substring searchable for this property
        /// If null, the default value defined in service side will be used
        /// </summary>
        [DataMember(Name = "pss")]
        public bool? SubstringSearchable { get; set; }
    }

    /// <summary>
    /// Define tag extended property group
    /// </summary>
    [DataContract(Name = "TEPG", Namespace = "NCH")]
    public class TagExtendedPropertyGroup
    {
        /// <summary>
        /// the tag name
        /// </summary>
        [DataMember(Name = "tn")]
        public string TagName { get; set; }

        /// <summary>
        /// a group of TagExtendedProperty, they are the same property names which occur
        /// multiple times sitting on one of tags
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Backward comptability")]
        [DataMember(Name = "ep")]
        public TagExtendedProperty[] TagExtendedProperties { get; set; }
    }
}
