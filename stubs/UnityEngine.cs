// A plain stand-in for the Unity engine, which is not rebuilt here. It holds only the members the
// scripts in src/ call, plus the few that the example and the tests use to play the engine's part
// (setting a frame's keys, seeing that a scene load was asked for). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine through at once; each WaitForSeconds it yields lets that time pass.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is WaitForSeconds wait)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait.seconds));
                }
            }
        }
    }

    public class GameObject
    {
        public string name;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method, public or private, on each enabled behaviour, as the engine calls
        // Start, Update and a button's OnClick method.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.enabled)
                {
                    MethodInfo method = component.GetType().GetMethod(methodName,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                    method?.Invoke(component, null);
                }
            }
        }
    }

    public class RectTransform
    {
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }
    }

    public enum KeyCode
    {
        Backspace,
        Return,
        KeypadEnter,
        LeftShift,
        RightShift
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static string inputString { get; private set; } = string.Empty;

        // Host side: the text typed and the keys pressed in this frame.
        public static void SetFrame(string typed, params KeyCode[] pressed)
        {
            inputString = typed;
            keys.Clear();
            keys.UnionWith(pressed);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static void ResetInputAxes()
        {
            SetFrame(string.Empty);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public RectTransform rectTransform = new RectTransform();

        public void SetAllDirty()
        {
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        // Host side: the scene a script asked to load, until the host takes it.
        public static string requestedScene;

        public static void LoadScene(string sceneName)
        {
            activeScene.name = sceneName;
            requestedScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }
    }
}

namespace TMPro
{
}
