// Stand-in for the KBEngine client plugin's event hub. "In" events go from the app to the KBEngine
// layer (the player entity's server calls), "out" events from the layer to the app. A listener is
// an object and the name of its public method, called by reflection with the fired arguments.
// Events are delivered at once on the caller's thread; listeners may register or deregister while
// one is delivered.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;

    public class Event
    {
        private class Pair
        {
            public object obj;
            public MethodInfo method;
        }

        private static Dictionary<string, List<Pair>> events_out = new Dictionary<string, List<Pair>>();
        private static Dictionary<string, List<Pair>> events_in = new Dictionary<string, List<Pair>>();

        public static bool registerOut(string eventname, object obj, string funcname)
        {
            return register(events_out, eventname, obj, funcname);
        }

        public static bool registerIn(string eventname, object obj, string funcname)
        {
            return register(events_in, eventname, obj, funcname);
        }

        public static void deregisterOut(object obj)
        {
            deregister(events_out, obj);
        }

        public static void deregisterIn(object obj)
        {
            deregister(events_in, obj);
        }

        public static void fireOut(string eventname, params object[] args)
        {
            fire(events_out, eventname, args);
        }

        public static void fireIn(string eventname, params object[] args)
        {
            fire(events_in, eventname, args);
        }

        private static bool register(Dictionary<string, List<Pair>> events, string eventname, object obj, string funcname)
        {
            MethodInfo method = obj.GetType().GetMethod(funcname);
            if (method == null)
            {
                Debug.LogError("Event::register: " + obj.GetType().Name + " has no public method " + funcname);
                return false;
            }

            List<Pair> lst;
            if (!events.TryGetValue(eventname, out lst))
                events[eventname] = lst = new List<Pair>();
            if (lst.Exists(p => p.obj == obj && p.method == method))
                return false;
            lst.Add(new Pair { obj = obj, method = method });
            return true;
        }

        private static void deregister(Dictionary<string, List<Pair>> events, object obj)
        {
            foreach (List<Pair> lst in events.Values)
                lst.RemoveAll(p => p.obj == obj);
        }

        private static void fire(Dictionary<string, List<Pair>> events, string eventname, object[] args)
        {
            List<Pair> lst;
            if (!events.TryGetValue(eventname, out lst))
                return;

            foreach (Pair p in lst.ToArray())
            {
                // Skip a listener that an earlier one removed.
                if (!lst.Contains(p))
                    continue;
                try
                {
                    p.method.Invoke(p.obj, args);
                }
                catch (Exception e)
                {
                    Debug.LogError("Event::fire: " + eventname + " -> " + p.obj.GetType().Name + "." + p.method.Name + ": " + (e.InnerException ?? e));
                }
            }
        }
    }
}
