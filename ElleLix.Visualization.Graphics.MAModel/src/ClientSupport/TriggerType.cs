/*
 * Lists what can start a graphic's action, with fixed numbers; Animation.Execute gets one of these
 * as the user's trigger.
 */
namespace ElleLix.Client.Scripting
{
    /// <summary>
    /// What starts an action of a graphic.
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Zero is the default of any unset TriggerType value, so that value reads as None.
        /// </summary>
        None = 0,
        OnShow = 1,
        WhileShowing = 2,
        OnHide = 3,
        DataChange = 4,
        OnTrue = 5,
        WhileTrue = 6,
        OnFalse = 7,
        WhileFalse = 8,
        OnLeftDown = 9,
        OnLeftUp = 10,
        WhileLeftDown = 11,
        OnRightDown = 12,
        OnRightUp = 13,
        OnLeftDoubleClick = 14,
    }
}
