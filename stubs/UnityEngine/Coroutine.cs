// Stand-in for Unity's coroutines and the yield instructions the scripts use: null (next frame),
// WaitForSeconds (game time), WaitUntil and WaitForEndOfFrame.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        private object waitingOn;
        private double resumeAt;
        private int yieldFrame;
        private bool yieldedAtEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        /// <summary>Runs the routine to its next yield; an exception is logged and ends it.</summary>
        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            waitingOn = routine.Current;
            yieldFrame = Time.frameCount;
            yieldedAtEndOfFrame = PlayerLoop.AtEndOfFrame;
            if (waitingOn is WaitForSeconds)
            {
                resumeAt = PlayerLoop.Clock + ((WaitForSeconds)waitingOn).seconds;
            }
        }

        /// <summary>Whether it goes on in this phase of the frame (the end of frame or before it).</summary>
        internal bool IsDue(bool endOfFrame)
        {
            if (done || !owner.gameObject.activeInHierarchy)
            {
                return false;
            }
            if (waitingOn is WaitForEndOfFrame)
            {
                return endOfFrame && (yieldFrame < Time.frameCount || !yieldedAtEndOfFrame);
            }
            if (endOfFrame || yieldFrame >= Time.frameCount)
            {
                return false;
            }
            if (waitingOn is WaitForSeconds)
            {
                return PlayerLoop.Clock >= resumeAt - 1e-6;
            }
            if (waitingOn is CustomYieldInstruction)
            {
                try
                {
                    return !((CustomYieldInstruction)waitingOn).keepWaiting;
                }
                catch (Exception e)
                {
                    done = true;
                    Debug.LogException(e);
                    return false;
                }
            }
            if (waitingOn is Coroutine)
            {
                return ((Coroutine)waitingOn).done;
            }
            return true;
        }
    }
}
