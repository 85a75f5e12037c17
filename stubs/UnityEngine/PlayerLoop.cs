// The stand-in's engine loop (its own calls for the example and the tests: Frame, Run, Send):
// the scene's objects, Awake, the per-frame messages, coroutines and invokes, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        /// <summary>While above zero (a scene being built, a copy being made), Awake waits.</summary>
        internal static int AwakeHeld;
        internal static double Clock;
        internal static bool InFrame;
        internal static bool AtEndOfFrame;

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            InFrame = true;
            Time.frameCount++;
            Clock += 1.0 / 60.0;
            Time.time = (float)Clock;
            Time.deltaTime = 1f / 60f;
            Input.BeginFrame();

            MonoBehaviour[] behaviours = Behaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    IEnumerator routine = Call(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            // No FixedUpdate is ever called here, while Unity calls it in its physics steps before
            // Update.
            CallStarted(behaviours, "Update");
            // Trigger messages come here after Start and Update. In Unity they come from the
            // physics step, which runs before Update.
            Physics.CheckTriggers();

            foreach (MonoBehaviour mb in behaviours)
            {
                foreach (Coroutine coroutine in mb.coroutines.ToArray())
                {
                    if (coroutine.IsDue(false))
                    {
                        coroutine.Step();
                    }
                }
                RunInvokes(mb);
            }
            CallStarted(behaviours, "LateUpdate");

            AtEndOfFrame = true;
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                foreach (Coroutine coroutine in mb.coroutines.ToArray())
                {
                    if (coroutine.IsDue(true))
                    {
                        coroutine.Step();
                    }
                }
                mb.coroutines.RemoveAll(coroutine => coroutine.done);
            }
            AtEndOfFrame = false;
            Behaviours.RemoveAll(mb => mb.destroyed);
            Colliders.RemoveAll(collider => collider.destroyed);
            Input.EndFrame();
            InFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Sends a message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every active behaviour.</summary>
        public static void Send(string message, object arg = null)
        {
            object[] args = arg == null ? new object[0] : new object[] { arg };
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, message, args);
                }
            }
        }

        private static void CallStarted(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Invocation invocation in mb.invocations.ToArray())
            {
                if (!mb.invocations.Contains(invocation) || Clock < invocation.due - 1e-6)
                {
                    continue;
                }
                if (invocation.repeatRate < 0)
                {
                    mb.invocations.Remove(invocation);
                }
                else
                {
                    invocation.due += invocation.repeatRate;
                }
                Call(mb, invocation.methodName);
            }
        }

        /// <summary>Calls a method of the behaviour by name, as Unity sends messages; an exception is logged.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method = Find(mb.GetType(), name, args.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo found;
            if (Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == argCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            Methods[key] = found;
            return found;
        }

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour)
            {
                Behaviours.Add((MonoBehaviour)component);
            }
            if (component is Collider)
            {
                Colliders.Add((Collider)component);
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (AwakeHeld > 0 || mb.awoken || mb.gameObject.isAsset)
            {
                return;
            }
            mb.awoken = true;
            Call(mb, "Awake");
        }

        /// <summary>Awake for every behaviour of an active object in the tree that has not had it.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (AwakeHeld > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Awake((MonoBehaviour)component);
                }
            }
            Transform trans = go.transform;
            for (int i = 0; i < trans.childCount; i++)
            {
                AwakeTree(trans.GetChild(i).gameObject);
            }
        }

        /// <summary>Awake when the tree became active; its coroutines stop when it became inactive.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            // No OnEnable or OnDisable is sent here when activation changes, while Unity sends
            // them. Stopping coroutines on deactivation does as Unity does.
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                AwakeTree(go);
            }
            else if (wasActive && !now)
            {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    mb.StopAllCoroutines();
                }
            }
        }

        internal static void DestroyGameObject(GameObject go, bool detach)
        {
            if (go.destroyed)
            {
                return;
            }
            Transform trans = go.transform;
            if (detach)
            {
                trans.Detach();
            }
            while (trans.childCount > 0)
            {
                Transform child = trans.GetChild(trans.childCount - 1);
                DestroyGameObject(child.gameObject, true);
            }
            foreach (Component component in go.components.ToArray())
            {
                DestroyComponent(component);
            }
            go.destroyed = true;
            SceneObjects.Remove(go);
        }

        internal static void DestroyComponent(Component component)
        {
            // No OnDisable or OnDestroy is sent here. Unity sends OnDestroy to a behaviour that
            // had been active and OnDisable to one that was enabled.
            component.destroyed = true;
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
        }

        /// <summary>Takes a tree out of the scene, as an asset.</summary>
        internal static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            SceneObjects.Remove(go);
            foreach (Component component in go.components)
            {
                Behaviours.Remove(component as MonoBehaviour);
                Colliders.Remove(component as Collider);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                MarkAsset(go.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>Destroys every scene object, as a scene load does.</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject go in SceneObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyGameObject(go, false);
                }
            }
            SceneObjects.Clear();
            Behaviours.Clear();
            Colliders.Clear();
            Physics.Clear();
        }
    }
}
