// Stand-in for Chronos (time control plug-in): Timeline components that follow global clocks by
// key; each clock's time runs with the host's frames.
using System.Collections.Generic;
using UnityEngine;

namespace Chronos
{
    public enum TimelineMode
    {
        Local, Global,
    }

    public class Clock
    {
        public float time { get; internal set; }
    }

    public class Timeline : MonoBehaviour
    {
        internal static readonly Dictionary<string, Clock> clocks = new Dictionary<string, Clock>();

        public TimelineMode mode = TimelineMode.Global;
        public bool rewindable = true;
        public string globalClockKey = "Root";

        public Clock clock => clocks.TryGetValue(globalClockKey, out var c) ? c : clocks[globalClockKey] = new Clock();

        internal static void Advance(float deltaTime)
        {
            foreach (var c in clocks.Values)
            {
                c.time += deltaTime;
            }
        }
    }
}
