// Stand-in for the game engine (UnityEngine): the scene and the player loop, which the host drives:
// a fresh scene, assets kept out of it, and one frame at a time. Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Waiting> waiting = new List<Waiting>();
        private static int frame;
        private static double now;

        private class Waiting
        {
            public IEnumerator routine;
            public int frame;
            public double time;
        }

        /// <summary>Clears objects, time, input and coroutines. Static fields of scripts stay.</summary>
        public static void NewScene()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            waiting.Clear();
            frame = 0;
            now = 0;
            Time.time = Time.deltaTime = 0;
            Input.EndFrame();
            Input.deviceOrientation = DeviceOrientation.Unknown;
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static void KeepOutOfScene(GameObject asset)
        {
            foreach (GameObject o in asset.SelfAndDescendants().ToList())
            {
                o.inScene = false;
                objects.Remove(o);
                behaviours.RemoveAll(b => b.gameObject == o);
            }
        }

        /// <summary>
        /// One frame: Awake for every behaviour not yet awake on an active object, then Start for
        /// those not started, then Update, then the coroutines that are due; then the input clears.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            }
            foreach (Waiting w in waiting.ToArray())
            {
                if (frame >= w.frame && now >= w.time - 1e-4)
                {
                    waiting.Remove(w);
                    Resume(w.routine);
                }
            }
            Input.EndFrame();
        }

        /// <summary>Runs a coroutine up to its next yield, and waits as that yield says.</summary>
        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            waiting.Add(new Waiting { routine = routine, frame = frame + 1, time = wait == null ? 0 : now + wait.seconds });
        }

        /// <summary>The first method of that name with no parameters, from the class up.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (method != null) return method;
            }
            return null;
        }

        // As in the engine, a message that throws is logged and the frame goes on.
        private static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
