// Stand-in for More Effective Coroutines (an asset-store library that no registry serves): coroutines
// that yield the time to resume at, run by the engine stand-in's frame loop. Segment.Update runs on
// scaled time, Segment.SlowUpdate on unscaled time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MovementEffects
{
    public enum Segment { Update, SlowUpdate }

    public static class Timing
    {
        class Routine
        {
            public IEnumerator<float> steps;
            public Segment segment;
            public string tag;
            public float resumeAt;
            public Routine waitingFor;
            public bool done;
        }

        static List<Routine> routines = new List<Routine>();
        static Segment current;
        static Routine started;

        static float Now(Segment s) => s == Segment.Update ? Time.time : Time.unscaledTime;

        /// <summary>Runs the coroutine to its first yield at once, then from frame to frame.</summary>
        public static void RunCoroutine(IEnumerator<float> coroutine, Segment segment = Segment.Update, string tag = null) =>
            Start(coroutine, segment, tag);

        static Routine Start(IEnumerator<float> coroutine, Segment segment, string tag)
        {
            var r = new Routine { steps = coroutine, segment = segment, tag = tag };
            routines.Add(r);
            Step(r);
            return r;
        }

        /// <summary>A yielded time not after now resumes next frame, as `yield return 0` does.</summary>
        public static float WaitForSeconds(float seconds) => Now(current) + seconds;

        public static float WaitUntilDone(IEnumerator<float> coroutine)
        {
            started = Start(coroutine, current, null);
            return float.NaN;
        }

        public static void KillCoroutines(string tag)
        {
            foreach (Routine r in routines.Where(r => r.tag == tag)) r.done = true;
        }

        internal static void KillAll() => routines.Clear();

        static void Step(Routine r)
        {
            Segment outer = current;
            current = r.segment;
            if (!r.steps.MoveNext()) r.done = true;
            else if (float.IsNaN(r.steps.Current)) { r.waitingFor = started; started = null; }
            else r.resumeAt = r.steps.Current;
            current = outer;
        }

        internal static void Run()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.done) continue;
                if (r.waitingFor != null) { if (!r.waitingFor.done) continue; r.waitingFor = null; }
                else if (r.resumeAt > Now(r.segment)) continue;
                Step(r);
            }
            routines.RemoveAll(r => r.done);
        }
    }
}
