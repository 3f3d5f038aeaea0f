// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, run by the frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame }

        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly IEnumerator routine;
        Wait wait;
        int notBeforeFrame;
        double untilTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
        }

        // Runs the routine up to its next yield.
        internal void Resume()
        {
            bool moved;
            try {
                moved = routine.MoveNext();
            }
            catch (Exception e) {
                Engine.LogException(e);
                Stop();
                return;
            }
            if (done) return;
            if (!moved) { Stop(); return; }
            // A yielded Coroutine waits one frame like any other value; in Unity the caller waits
            // until that coroutine finishes.
            object y = routine.Current;
            notBeforeFrame = Engine.frameCount + 1;
            if (y is WaitForSeconds) { wait = Wait.Seconds; untilTime = Engine.time + ((WaitForSeconds)y).seconds; }
            else if (y is WaitForEndOfFrame) { wait = Wait.EndOfFrame; notBeforeFrame = Engine.frameCount; }
            else wait = Wait.NextFrame;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || Engine.frameCount < notBeforeFrame || (wait == Wait.EndOfFrame) != endOfFrame) return false;
            if (wait == Wait.Seconds) return Engine.time >= untilTime;
            return true;
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }
    }
}
