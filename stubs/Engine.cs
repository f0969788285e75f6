// Stand-in for the engine's API: the frame loop and coroutines that the host program runs.
// It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float time;
            public int frame;
        }

        static List<Routine> routines = new List<Routine>();
        static int frameCount;

        /// <summary>HOST: runs one frame of deltaTime seconds over the active objects.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            foreach (MonoBehaviour b in Running(false))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (string phase in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in Running(true))
                {
                    Call(b, phase);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.frame <= frameCount && r.time <= Time.time + 1e-4f)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            foreach (var pair in Object.doomed.ToArray())
            {
                if (pair.Value <= Time.time + 1e-4f)
                {
                    Object.doomed.Remove(pair);
                    Object.Destroy(pair.Key);
                }
            }
            foreach (MonoBehaviour b in Running(true))
            {
                Call(b, "LateUpdate");
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Running(true))
            {
                Call(b, "OnGUI");
            }
            Input.keysDown.Clear();
        }

        /// <summary>HOST: destroys every object and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (Object o in Object.live.ToArray())
            {
                o.destroyed = true;
            }
            Object.live.Clear();
            Object.doomed.Clear();
            routines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.keys.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
            GUI.drawn.Clear();
            GUI.color = Color.white;
            Application.log.Clear();
            Application.platform = RuntimePlatform.WindowsPlayer;
            Resources.folder = Resources.DefaultFolder;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Network.Reset();
        }

        /// <summary>The behaviours, started or not yet, that get this frame: enabled, on an active live game object.</summary>
        static List<MonoBehaviour> Running(bool started)
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (Object o in Object.live.ToArray())
            {
                if (o is MonoBehaviour b && b.started == started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    running.Add(b);
                }
            }
            return running;
        }

        /// <summary>Calls the method of that name that takes nothing, if the behaviour has one and is still live.</summary>
        internal static void Call(Component c, string methodName)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null && c is MonoBehaviour b && b)
            {
                Invoke(b, m, null);
            }
        }

        /// <summary>Calls the method; one that returns IEnumerator is started as a coroutine.</summary>
        internal static void Invoke(MonoBehaviour owner, MethodInfo m, object[] args)
        {
            object result = m.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator steps)
            {
                Step(new Routine { owner = owner, steps = steps });
            }
        }

        /// <summary>Runs the coroutine to its next yield and books when it goes on.</summary>
        static void Step(Routine r)
        {
            if (!r.owner || !r.steps.MoveNext())
            {
                return;
            }
            r.frame = frameCount + 1;
            r.time = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(r);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
