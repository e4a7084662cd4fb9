/*
 * Enumerations for the origin kind of a custom widget, the alarm and event list kinds, and the
 * columns and column alignments of those lists.
 */
namespace CalroRel.Util
{
    public enum CustomWidgetOriginType
    {
        REGULAR,
        INTERNAL_TREND,
        INTERNAL_GRID,
        INTERNAL_ALARM,
        INTERNAL_LISTBOX,
        INTERNAL_SMARTMESSAGE,
        INTERNAL_PUSHBUTTON
    }

    public enum AlarmEventType
    {
        alarm_online,
        alarm_history,
        alarm_history_event,
        event_history,
    }

    /// <summary>
    /// No member has an explicit value, so each is numbered from 0 in declaration order:
    /// ackRequired is 0 and custom10 is 30. Inserting a member shifts every later value.
    /// </summary>
    public enum AlarmColumnType
    {
        ackRequired,
        activationTime,
        expression,
        message,
        ackTime,
        normTime,
        eventTime,
        type,
        priority,
        value,
        user,
        comment,
        delMessage,
        groupDescription,
        selection,
        station,
        previousValue,
        displayValue,
        state,
        ack,
        active,
        custom1,
        custom2,
        custom3,
        custom4,
        custom5,
        custom6,
        custom7,
        custom8,
        custom9,
        custom10
    }

    /// <summary>
    /// The order here differs from GridColumnAlign, so converting between the two by numeric value
    /// would turn right (1) into center.
    /// </summary>
    public enum AlarmColumnAlign
    {
        left,
        right,
        center
    }
}
