// Stand-in for Unity's script life (Behaviour, MonoBehaviour): Awake, OnEnable/OnDisable, Start,
// Update, LateUpdate, OnDestroy found by name (private too); Invoke by method name; coroutines
// (what they yield, null or a WWW, waits for the next frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool bEnabled = true;

        public bool enabled
        {
            get { return bEnabled; }
            set
            {
                if (bEnabled == value) return;
                bEnabled = value;
                if (this is MonoBehaviour mb && go != null) mb.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        private readonly List<(string sMethod, float fDue, float fRate)> invokes = new List<(string, float, float)>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Awake once the object is first active in the hierarchy; OnEnable/OnDisable as that
        // state (with enabled) changes.
        internal void Refresh()
        {
            if (destroyed || go.asset) return;
            bool bActive = go.activeInHierarchy;
            if (bActive && !awoken)
            {
                awoken = true;
                StandIn.Call(this, "Awake");
            }
            bool bOn = enabled && go.activeInHierarchy && !destroyed;
            if (bOn && !live)
            {
                live = true;
                StandIn.Call(this, "OnEnable");
            }
            else if (!bOn && live)
            {
                live = false;
                StandIn.Call(this, "OnDisable");
            }
            if (!go.activeInHierarchy) StopAllCoroutines();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.sMethod == methodName);
        }

        // Runs the calls that are due by now; a repeating call catches up when its rate is shorter
        // than a frame.
        internal void RunInvokes()
        {
            for (int iGuard = 0; iGuard < 1000 && !destroyed; iGuard++)
            {
                int idx = -1;
                for (int i = 0; i < invokes.Count; i++)
                {
                    if (invokes[i].fDue <= Time.time && (idx < 0 || invokes[i].fDue < invokes[idx].fDue)) idx = i;
                }
                if (idx < 0) return;
                var inv = invokes[idx];
                if (inv.fRate > 0f) invokes[idx] = (inv.sMethod, inv.fDue + inv.fRate, inv.fRate);
                else invokes.RemoveAt(idx);
                if (!StandIn.Call(this, inv.sMethod, true)) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + inv.sMethod + " couldn't be called.");
            }
        }

        // Runs the routine at once up to its first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (destroyed) return;
                if (c.Ready()) c.Step();
                if (c.done) coroutines.Remove(c);
            }
        }
    }

    public sealed class Coroutine
    {
        internal bool done;
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private int iYieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            return !done && Time.frameCount > iYieldFrame;
        }

        // Runs the routine to its next yield, or its end; an exception ends it, logged.
        internal void Step()
        {
            try
            {
                if (routine.MoveNext()) iYieldFrame = Time.frameCount;
                else done = true;
            }
            catch (Exception ex)
            {
                StandIn.Report(ex, owner);
                done = true;
            }
        }
    }
}
