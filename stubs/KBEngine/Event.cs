// Stand-in for KBEngine.Event, the client event bus of the KBEngine plug-in: registerOut binds an object's
// public method to an event name, fireOut queues the event for every listener, processOutEvents (run from
// GameManager.FixedUpdate) delivers the queue in order; deregisterOut drops an object's registrations.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace KBEngine
{
    public class Event
    {
        class Pair
        {
            public object obj;
            public string funcname;
            public MethodInfo method;
        }

        class Fired
        {
            public Pair info;
            public string eventname;
            public object[] args;
        }

        static readonly Dictionary<string, List<Pair>> events_out = new Dictionary<string, List<Pair>>();
        static List<Fired> firedEvents_out = new List<Fired>();

        public static bool registerOut(string eventname, object obj, string funcname)
        {
            MethodInfo method = obj.GetType().GetMethod(funcname);
            if (method == null)
            {
                Debug.LogError("KBEngine.Event::registerOut: " + obj + " has no public method " + funcname + " for " + eventname);
                return false;
            }
            List<Pair> list;
            if (!events_out.TryGetValue(eventname, out list))
                events_out[eventname] = list = new List<Pair>();
            list.RemoveAll(p => p.obj == obj && p.funcname == funcname);
            list.Add(new Pair { obj = obj, funcname = funcname, method = method });
            return true;
        }

        // Events already fired for the object are still delivered.
        public static void deregisterOut(object obj)
        {
            foreach (List<Pair> list in events_out.Values)
                list.RemoveAll(p => p.obj == obj);
        }

        public static void fireOut(string eventname, params object[] args)
        {
            List<Pair> list;
            if (!events_out.TryGetValue(eventname, out list) || list.Count == 0)
                return;
            foreach (Pair p in list)
                firedEvents_out.Add(new Fired { info = p, eventname = eventname, args = args ?? new object[0] });
        }

        // Events fired while delivering wait for the next call.
        public static void processOutEvents()
        {
            List<Fired> batch = firedEvents_out;
            firedEvents_out = new List<Fired>();
            foreach (Fired f in batch)
            {
                try
                {
                    f.info.method.Invoke(f.info.obj, f.args);
                }
                catch (Exception e)
                {
                    Debug.LogError("KBEngine.Event::processOutEvents: " + f.eventname + " -> " + f.info.funcname + ": " + (e.InnerException ?? e));
                }
            }
        }

        public static void clear()
        {
            events_out.Clear();
            firedEvents_out.Clear();
        }
    }
}
