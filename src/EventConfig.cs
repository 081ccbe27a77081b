/*
 * Wraps KBEngine out-events, prefixing each MEvent name with "EventConfig_" so registrations and
 * fires match the same event string.
 */
using UnityEngine;


public class EventConfig
{

    public static void registerOut(MEvent mEvent, object obj, string func)
    {
        KBEngine.Event.registerOut("EventConfig_" + mEvent, obj, func);
    }

    public static void fireOut(MEvent mEvent)
    {
        KBEngine.Event.fireOut("EventConfig_" + mEvent);
    }
}
