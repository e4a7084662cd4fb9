/*
 * Holds a query string together with an array of metadata strings.
 */
namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    internal struct DistributeAlarmConfigData
    {
        #region Internal Data Members
        internal string QueryString;
        internal string[] Metadata;
        #endregion
    }
}
