// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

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
        enum Wait { NextFrame, Seconds, EndOfFrame, Other }

        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Wait wait;
        int notBeforeFrame;
        double untilTime;
        Coroutine other;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            Engine.coroutines.Add(this);
        }

        // Runs the routine (and nested IEnumerators) up to its next yield.
        internal void Resume()
        {
            while (stack.Count > 0) {
                IEnumerator top = stack.Peek();
                bool moved;
                try {
                    moved = top.MoveNext();
                }
                catch (Exception e) {
                    Engine.LogException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                notBeforeFrame = Engine.frameCount + 1;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) { wait = Wait.Seconds; untilTime = Engine.time + ((WaitForSeconds)y).seconds; }
                else if (y is WaitForEndOfFrame) { wait = Wait.EndOfFrame; notBeforeFrame = Engine.frameCount; }
                else if (y is Coroutine) { wait = Wait.Other; other = (Coroutine)y; }
                else wait = Wait.NextFrame;
                return;
            }
            Stop();
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || Engine.frameCount < notBeforeFrame || (wait == Wait.EndOfFrame) != endOfFrame) return false;
            if (wait == Wait.Seconds) return Engine.time >= untilTime;
            if (wait == Wait.Other) return other.done;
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
