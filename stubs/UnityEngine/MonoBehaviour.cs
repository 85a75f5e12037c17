// Stand-in for Unity's MonoBehaviour: the player loop sends its messages by name; coroutines and
// invokes run in game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<Invocation> invocations = new List<Invocation>();

        internal override void ResetCopy()
        {
            awoken = false;
            started = false;
            coroutines = new List<Coroutine>();
            invocations = new List<Invocation>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        /// <summary>Starts a coroutine by method name, so that StopCoroutine(name) can stop it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)PlayerLoop.Call(this, methodName), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.methodName == methodName)
                {
                    coroutine.done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            invocations.Add(new Invocation { methodName = methodName, due = PlayerLoop.Clock + time, repeatRate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { methodName = methodName, due = PlayerLoop.Clock + time, repeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            invocations.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invocations.RemoveAll(invocation => invocation.methodName == methodName);
        }
    }

    internal class Invocation
    {
        public string methodName;
        public double due;
        public float repeatRate;
    }
}
