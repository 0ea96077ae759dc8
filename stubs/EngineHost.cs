// Host side of the Unity engine stand-in: what the editor and the player do around the game's
// scripts. It builds the registered scenes, runs frames on a fixed clock, sends the scripts their
// messages and plays a person's input (clicks, keys, the on-screen keyboard, pause and resume).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds the clock moves each frame.</summary>
        public const double Step = 0.05;

        /// <summary>Every line the scripts logged and every address they opened.</summary>
        public static readonly List<string> Output = new List<string>();

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public int frame;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int? pendingScene;
        internal static double time;
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<Call> routines = new List<Call>();
        private static TouchScreenKeyboard closing;
        private static int frame;
        private static bool loading;

        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>Every object of the scene goes, then the scene built at this index wakes.</summary>
        public static void LoadScene(int buildIndex)
        {
            Clear();
            loading = true;
            scenes[buildIndex]();
            loading = false;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Awaken(gameObject);
                }
            }
        }

        private static void Clear()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            EventSystem.current = new EventSystem();
            TouchScreenKeyboard.open = null;
        }

        public static void Frame()
        {
            frame++;
            // Time advances by exactly Step each frame, so one second is always 20 frames and a
            // wait finishes on a fixed frame. Unity takes frame times from the real clock, so they
            // vary.
            time = frame * Step;
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Call routine in routines.ToArray())
            {
                if (routines.Contains(routine) && frame >= routine.frame && time >= routine.at - 1e-4)
                {
                    Resume(routine);
                }
            }
            foreach (Call call in invokes.ToArray())
            {
                if (time >= call.at - 1e-4)
                {
                    invokes.Remove(call);
                    Send(call.owner, call.method);
                }
            }
            keysDown.Clear();
            if (closing != null)
            {
                closing.done = true;
                closing = null;
            }
            foreach (GameObject gameObject in destroyQueue.ToArray())
            {
                Remove(gameObject);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                LoadScene(pendingScene.Value);
            }
        }

        public static void RunSeconds(double seconds)
        {
            // The frame count is rounded, so RunSeconds(1.5) runs 30 frames and RunSeconds(0.02)
            // runs none.
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Frame();
            }
        }

        /// <summary>Every active object, in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Collect(gameObject.transform, found);
                }
            }
            return found;
        }

        /// <summary>The n-th active object of that name (from 1), in hierarchy order, or null.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            List<GameObject> found = ActiveObjects().FindAll(gameObject => gameObject.name == name);
            return n >= 1 && n <= found.Count ? found[n - 1] : null;
        }

        /// <summary>Selects the object, then fires its button when it has an active, interactable one.</summary>
        public static void Click(GameObject target)
        {
            EventSystem.current.currentSelectedGameObject = target;
            Button button = target.GetComponent<Button>();
            if (button != null && button.interactable && target.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>Types into the open keyboard; it reports done at the end of the next frame.</summary>
        public static void Type(string text)
        {
            if (TouchScreenKeyboard.open != null)
            {
                TouchScreenKeyboard.open.text = text;
                closing = TouchScreenKeyboard.open;
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
        }

        /// <summary>A new device: no scene, no saved data and the services as first installed.</summary>
        public static void Reset()
        {
            scenes.Clear();
            Clear();
            PlayerPrefs.values.Clear();
            Output.Clear();
            Application.platform = RuntimePlatform.Android;
            Facebook.Unity.FB.Reset();
            OneSignal.Reset();
            Ads.Reset();
            UnityEngine.Purchasing.StoreStandIn.Reset();
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            Output.Add(line);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Call routine = new Call { owner = owner, routine = body };
            routines.Add(routine);
            Resume(routine);
            return new Coroutine();
        }

        private static void Resume(Call routine)
        {
            if (!routine.routine.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.at = time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>Awake on newly active objects; coroutines stop on objects no longer active.</summary>
        internal static void ActivationChanged(GameObject gameObject, bool wasActive)
        {
            if (!wasActive && gameObject.activeInHierarchy)
            {
                Awaken(gameObject);
            }
            if (wasActive && !gameObject.activeInHierarchy)
            {
                routines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
            }
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>A deep copy; references inside the original point into the copy.</summary>
        internal static GameObject CopyTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(original, map);
            foreach (Object component in map.Values)
            {
                if (component is Component && !(component is Transform))
                {
                    Remap((Component)component, map);
                }
            }
            Awaken(copy);
            return copy;
        }

        private static GameObject CopyObject(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            ((RectTransform)copy.transform).localScale = ((RectTransform)original.transform).localScale;
            for (int i = 1; i < original.components.Count; i++)
            {
                Component component = (Component)original.components[i].CloneShallow();
                component.gameObject = copy;
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(component);
                map[original.components[i]] = component;
            }
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = CopyObject(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object reference && map.ContainsKey(reference))
                    {
                        field.SetValue(component, map[reference]);
                    }
                    else if (value is UnityEvent unityEvent)
                    {
                        UnityEvent eventCopy = new UnityEvent();
                        foreach (UnityAction call in unityEvent.calls)
                        {
                            // Listeners added at run time are carried into the copy, and those
                            // whose target lies in the copied tree are bound to that target's
                            // copy. Unity's Instantiate copies only inspector-set listeners, so
                            // there a copied button loses the ones added with AddListener.
                            eventCopy.calls.Add(call.Target is Object target && map.ContainsKey(target)
                                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[target], call.Method)
                                : call);
                        }
                        field.SetValue(component, eventCopy);
                    }
                }
            }
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
            routines.RemoveAll(routine => routine.owner.gameObject == gameObject);
            invokes.RemoveAll(call => call.owner.gameObject == gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            behaviours.Add(behaviour);
                        }
                    }
                }
            }
            return behaviours;
        }

        private static void Collect(Transform transform, List<GameObject> found)
        {
            if (transform.gameObject.activeInHierarchy)
            {
                found.Add(transform.gameObject);
                foreach (Transform child in transform.children)
                {
                    Collect(child, found);
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a script's message leaves here with its own stack trace and cuts
                // short the rest of the frame and of RunSeconds. Unity logs such an exception and
                // goes on with the other scripts and later frames.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
