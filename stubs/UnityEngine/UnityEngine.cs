// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts,
// the example and the tests call. The console stands in for the speaker and the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // No scene is ever unloaded here, so every object already survives a scene load.
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Console.WriteLine(gameObject.name + ": " + name);
        }
    }

    public class Animation : Component
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // As in Unity, max is never returned.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // Does the engine's part for the components: calls Awake and Start, runs the frames and the coroutines.
    public static class Engine
    {
        static float time;
        static List<Component> starting = new List<Component>();
        static List<(IEnumerator routine, float until)> waiting = new List<(IEnumerator routine, float until)>();

        public static bool Waiting
        {
            get { return waiting.Count > 0; }
        }

        internal static void Added(Component component)
        {
            Call(component, "Awake");
            starting.Add(component);
        }

        // As in Unity, an exception ends its coroutine and is logged, and the game goes on.
        internal static void Step(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    waiting.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        // Moves the clock on, calls Start on the components added since the last frame, then goes
        // on with each coroutine whose wait is over.
        public static void RunFrame(float seconds)
        {
            time += seconds;
            List<Component> starts = starting;
            starting = new List<Component>();
            foreach (Component component in starts)
            {
                if (component.gameObject.components.Contains(component))
                {
                    Call(component, "Start");
                }
            }
            List<(IEnumerator routine, float until)> due = waiting.FindAll(w => w.until <= time);
            waiting.RemoveAll(w => w.until <= time);
            foreach ((IEnumerator routine, float until) w in due)
            {
                Step(w.routine);
            }
        }

        static void Call(Component component, string method)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // There are no scenes here: loading one only makes its index the active scene.
    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            active.buildIndex = sceneBuildIndex;
            Console.WriteLine("Scene loaded: " + sceneBuildIndex);
        }
    }
}
