/*
 * Enumerations for screen data-source kinds, database field types, and grid column formats and
 * alignments.
 */
namespace CalroRel.Util
{
    public enum ScreenDataSourceType
    {
        ComboBoxList,
        Database,
        Trend,
        Grid,
        Alarm
    }

    public enum DatabaseFieldType
    {
        /// <summary>
        /// Only type_invalid has an explicit value, so type_bool is 0 and type_null is 6.
        /// </summary>
        type_invalid = -1,
        type_bool,
        type_integer,
        type_real,
        type_string,
        type_class,
        type_timestamp,
        type_null
    }

    public enum GridColumnType
    {
        text,
        numeric,
        picture,
        checkbox,
        time,
        date,
        dateTime,
        timeUTC,
        dateUTC,
        dateTimeUTC
    }

    public enum GridColumnAlign
    {
        left,
        center,
        right
    }
}
