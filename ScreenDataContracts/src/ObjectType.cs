using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;

namespace ScreenDataContracts
{
    /// <summary>
    /// Defines a rounded rectangle.
    /// </summary>
    [DataContract]
    public class RoundedRectangleType : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the horizontal and vertical roundness [pixels].
        /// </summary>
        [DataMember(Order=0)]
        public PointType Roundness = new PointType();
    }

    /// <summary>
    /// Defines an ellipse, or circle.
    /// </summary>
    [DataContract]
    public class EllipseType : RoundedRectangleType
    {
        /// <summary>
        /// Gets or sets a value indicating which primitive to use.
        /// Default is FULLELLIPSE.
        /// </summary>
        [DataMember(Order=0)]
        public EllipseTypeStyle Type;

        /// <summary>
        /// Gets or sets a value indicating if starting and ending points are based on clock or math angles.
        /// Default is CLOCK, which means 0 degrees is 12 o'clock, 90 degrees is 3 o'clock and so on.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public EllipseTypeStylePosition StylePosition;
    }

    /// <summary>
    /// Defines a connection to a keyboard shortcut.
    /// More help on keycodes can be obtained from <seealso cref="http://cgit.freedesktop.org/xorg/proto/x11proto/tree/keysymdef.h"/>.
    /// </summary>
    [DataContract]
    public class KeyConfig
    {
        /// <summary>
        /// Gets or sets a value indicating the <seealso cref="http://cgit.freedesktop.org/xorg/proto/x11proto/tree/keysymdef.h">keycode</seealso>.
        /// </summary>
        [DataMember(Order=0)]
        public int Key;

        /// <summary>
        /// Gets or sets a value indicating the required state of the shift key.
        /// []}'^$_-,;.:?!/&@#%*+~
        /// </summary>
        [DataMember(Order=1)]
        public int Shift;

        /// <summary>
        /// Gets or sets a value indicating the required state of the control key.
        /// </summary>
        [DataMember(Order=2)]
        public int Ctrl;

        /// <summary>
        /// Gets or sets a value indicating the required state of the alt key.
        /// </summary>
        [DataMember(Order=3)]
        public int Alt;
    }

    /// <summary>
    /// Defines a column in a data grid.
    /// </summary>
    [DataContract]
    public class GridColumn
    {
        /// <summary>
        /// Gets or sets a value indicating the title of the column.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Label;

        /// <summary>
        /// Gets or sets a value indicating the field name, tag name or expression.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Field;  

        /// <summary>
        /// Gets or sets a value indicating the datatype.
        /// </summary>
        [DataMember(Order=2)]
        public int Type; 

        /// <summary>
        /// Gets or sets a value indicating the column width [pixels].
        /// </summary>
        [DataMember(Order=3)]
        public int Width;  

        /// <summary>
        /// Gets or sets a value indicating the cell alignment.
        /// </summary>
        [DataMember(Order=4)]
        public int Align; 

        /// <summary>
        /// Gets or sets a value indicating operator access level.
        /// </summary>
        [DataMember(Order=5)]
        public int Input;  

        /// <summary>
        /// Gets or sets a value indicating a keyboard shortcut to enter edit mode.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public KeyConfig KeyConfig;

        /// <summary>
        /// Gets or sets a value indicating a static string to be included to the left of the value in the cell.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public string Unit;

        /// <summary>
        /// Gets or sets a value indicating the format of the value.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public string DecimalPoints;  
    }

    /// <summary>
    /// Defines the column setup of a tagname.text or sql.text file.
    /// </summary>
    [CollectionDataContract(ItemName = "Column")]
    public class Columns : List<GridColumn>
    {
    }

    /// <summary>
    /// Defines how a SQL table is mapped.
    /// </summary>
    [DataContract]
    public class DataBaseTable
    {
        /// <summary>
        /// Gets or sets a value indicating that a default table name should be used.
        /// </summary>
        [DataMember(Order=0)]
        public int DefaultName;

        /// <summary>
        /// Gets or sets a value indicating if the table should be created if something is missing when the logger starts.
        /// </summary>
        [DataMember(Order=1)]
        public int AutoCreate;

        /// <summary>
        /// Gets or sets a value indicating the name of the table.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string Name;
    }

    /// <summary>
    /// Defines the database configuration.
    /// </summary>
    [DataContract]
    public class DataBaseSettings
    {
        /// <summary>
        /// Gets or sets a value indicating the database ID.
        /// </summary>
        [DataMember(Order=0)]
        public int ID;

        /// <summary>
        /// Gets or sets a value indicating whether this database settings are the default ones.
        /// </summary>
        [DataMember(Order=1)]
        public int Default;  

        /// <summary>
        /// Gets or sets a value indicating the host name or IP address to connect to.
        /// Default is localhost.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string HostName;  

        /// <summary>
        /// Gets or sets a value indicating the username, if username&apos;password authentication is required.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string User;   

        /// <summary>
        /// Gets or sets a value indicating the password. Ignored if username&apos;password authentication is not required.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string Password;  

        /// <summary>
        /// Gets or sets a value indicating the retry interval.
        /// Default is 30 seconds;
        /// </summary>
        [DataMember(Order=5)]
        public int RetryInterval;  

        /// <summary>
        /// Gets or sets a value indicating the timeout before triggering save event.
        /// Default is 10000 milliseconds.
        /// </summary>
        [DataMember(Order=6)]
        public int SaveMSec;   

        /// <summary>
        /// Gets or sets a value indicating the status tag.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public string Status;

        /// <summary>
        /// Gets or sets a value indicating the port number.
        /// Default is 3000;
        /// </summary>
        [DataMember(Order=8)]
        public int TCPPort;    

        /// <summary>
        /// Gets or sets a value indicating if a primary key should be generated.
        /// </summary>
        [DataMember(Order=9)]
        public int DisablePrimaryKey;     

        /// <summary>
        /// Gets or sets a value indicating if delimeters should be written between table columns.
        /// Default is on.
        /// </summary>
        [DataMember(Order=10)]
        public int DisableDelimeters;

        /// <summary>
        /// Gets or sets a value indicating if fixed strings and times should be used instead of SQL variables for timestamps.
        /// </summary>
        [DataMember(Order=11)]
        public int DisableSQLVariables;     

        /// <summary>
        /// Gets or sets a value indicating table settings.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=12)]
        public DataBaseTable Table;

        /// <summary>
        /// Gets or sets a value indicating the reload configuration tag name or boolean expression.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=13)]
        public string Reload;    
    }

    /// <summary>
    /// Defines the database configuration.
    /// </summary>
    [CollectionDataContract(ItemName = "DataBase")]
    public class DataBases : List<DataBaseSettings>
    {
    }

    /// <summary>
    /// Defines a selected value.
    /// </summary>
    [CollectionDataContract(ItemName = "SelectedValue")]
    public class SelectedValues : List<string>
    {
    }
}
