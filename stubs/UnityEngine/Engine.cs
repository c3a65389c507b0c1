// A plain stand-in for the Unity engine, written for the scripts in src/: what the host calls to do the
// engine's part (scenes, frames, input, layer names) and the lifecycle it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int KeptScene = -1;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        internal static Scene activeScene;
        internal static double time;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<(string name, LoadSceneMode mode, bool unload)> pendingScenes = new List<(string, LoadSceneMode, bool)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int buildingHandle;
        private static int nextHandle = 1;
        private static int frameCount;

        // Every object of the loaded scenes, inactive ones too, the first created first.
        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.Where(each => !each.destroyed).ToArray(); }
        }

        // Forgets every object, scene, builder and setting, as a new launch of the program.
        public static void Reset()
        {
            foreach (GameObject each in objects.ToArray())
            {
                DestroyNow(each);
            }
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            layers.Clear();
            builders.Clear();
            pendingScenes.Clear();
            activeScene = default(Scene);
            time = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reset();
            Application.isQuitting = false;
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void SetLayerName(int layer, string layerName)
        {
            layers[layerName] = layer;
        }

        public static void SetMouse(bool held, Vector2 position)
        {
            Input.mouseHeld = held;
            Input.mouse = position;
        }

        public static void SetTouch(bool down, Vector2 position)
        {
            Input.fingerDown = down;
            Input.finger = position;
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        // One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, then the frame's end.
        public static void RunFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
            // FixedUpdate and the physics step run exactly once per frame, using the frame's
            // scaled delta. Unity runs them on a fixed timestep, zero or several times per frame,
            // and inside FixedUpdate its Time.deltaTime equals that fixed step.
            Send("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            Send("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && frameCount >= coroutine.resumeFrame && time >= coroutine.resumeTime - 1e-6)
                {
                    Step(coroutine);
                }
            }
            Send("LateUpdate");
            EndFrame();
        }

        // Destruction and scene loads, until none is left.
        public static void EndFrame()
        {
            Input.mouseHeldLastFrame = Input.mouseHeld;
            Input.fingerDownLastFrame = Input.fingerDown;
            while (destroyQueue.Count > 0 || pendingScenes.Count > 0)
            {
                if (destroyQueue.Count > 0)
                {
                    Object[] queued = destroyQueue.ToArray();
                    destroyQueue.Clear();
                    foreach (Object obj in queued)
                    {
                        DestroyNow(obj);
                    }
                    continue;
                }
                (string name, LoadSceneMode mode, bool unload) next = pendingScenes[0];
                pendingScenes.RemoveAt(0);
                if (next.unload)
                {
                    Scene unloaded = scenes.FirstOrDefault(scene => scene.name == next.name);
                    DestroyScene(unloaded.handle);
                    scenes.Remove(unloaded);
                }
                else
                {
                    LoadNow(next.name, next.mode);
                }
            }
        }

        internal static void QueueScene(string sceneName, LoadSceneMode mode, bool unload)
        {
            if (!unload && !builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' has no builder");
            }
            pendingScenes.Add((sceneName, mode, unload));
        }

        private static void LoadNow(string sceneName, LoadSceneMode mode)
        {
            Scene previous = activeScene;
            if (mode == LoadSceneMode.Single)
            {
                scenes.ForEach(loaded => DestroyScene(loaded.handle));
                scenes.Clear();
            }
            Scene scene = new Scene(sceneName, nextHandle++);
            scenes.Add(scene);
            buildingHandle = scene.handle;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                buildingHandle = 0;
            }
            foreach (GameObject each in objects.ToArray())
            {
                if (each.sceneHandle == scene.handle)
                {
                    Wake(each);
                }
            }
            if (mode == LoadSceneMode.Single)
            {
                activeScene = scene;
                SceneManager.RaiseActiveSceneChanged(previous, scene);
            }
        }

        private static void DestroyScene(int handle)
        {
            foreach (GameObject each in objects.ToArray())
            {
                if (each.sceneHandle == handle)
                {
                    DestroyNow(each);
                }
            }
        }

        // A new object joins the scene being built, else the active scene; with neither it is a prefab.
        internal static void Register(GameObject gameObject)
        {
            gameObject.sceneHandle = buildingHandle != 0 ? buildingHandle : activeScene.handle;
            if (gameObject.sceneHandle != 0)
            {
                objects.Add(gameObject);
            }
        }

        // Awake for each component of an active object in a scene, once.
        internal static void Wake(GameObject gameObject)
        {
            if (gameObject.sceneHandle == 0 || gameObject.sceneHandle == buildingHandle || gameObject.destroyed)
            {
                return;
            }
            foreach (GameObject each in gameObject.Tree().ToArray())
            {
                foreach (Component component in each.GetComponents<Component>())
                {
                    if (!component.awoken && !component.destroyed && each.activeInHierarchy)
                    {
                        component.awoken = true;
                        if (component is MonoBehaviour behaviour)
                        {
                            Invoke(behaviour, "Awake");
                        }
                    }
                }
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(each => !each.destroyed && each.activeInHierarchy);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(each => each.GetComponents<MonoBehaviour>());
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void Send(string methodName)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    Invoke(behaviour, methodName);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo found))
            {
                for (Type each = type; found == null && each != typeof(MonoBehaviour) && each != null; each = each.BaseType)
                {
                    found = each.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(method => method.Name == methodName);
                }
                methods[(type, methodName)] = found;
            }
            return found;
        }

        // As the engine does, an exception in a script is reported and the frame goes on.
        private static void Invoke(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(behaviour, null) is IEnumerator routine)
                {
                    StartCoroutine(behaviour, routine, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(behaviour.GetType().Name + "." + methodName, e.InnerException);
            }
        }

        internal static void Report(string where, Exception e)
        {
            Console.Error.WriteLine(where + ": " + e.GetType().Name + ": " + e.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts scaled time, anything else one frame.
        private static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(coroutine.owner.GetType().Name + " coroutine", e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = frameCount + 1;
            // Only WaitForSeconds is treated specially here: any other yielded value, including a
            // nested coroutine or IEnumerator, resumes on the next frame. Unity waits for a nested
            // coroutine to finish, and resumes WaitForEndOfFrame and WaitForFixedUpdate at their
            // own points.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
                foreach (GameObject each in gameObject.Tree().ToArray())
                {
                    objects.Remove(each);
                    coroutines.RemoveAll(coroutine => ReferenceEquals(coroutine.owner.gameObject, each));
                    each.destroyed = true;
                    each.components.ForEach(component => component.destroyed = true);
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                coroutines.RemoveAll(coroutine => ReferenceEquals(coroutine.owner, component));
                component.destroyed = true;
            }
        }

        // Copies the whole object with its children and components; references inside the copy point at the copy.
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component)
                {
                    CopyFields(component, (Component)pair.Value, copies);
                }
            }
            copy.name = source.name + "(Clone)";
            int handle = parent != null ? parent.gameObject.sceneHandle : activeScene.handle;
            foreach (GameObject each in copy.Tree())
            {
                each.sceneHandle = handle;
                if (handle != 0)
                {
                    objects.Add(each);
                }
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue)
            {
                // Position and rotation are applied as local values relative to the parent.
                // Unity's Instantiate overload that takes a position and a parent treats them as
                // world-space values.
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation.Value;
            }
            Wake(copy);
            return (T)copies[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, 0) { tag = source.tag, layer = source.layer };
            copy.SetActiveQuietly(source.activeSelf);
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                Component copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                copies[component] = copied;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            if (source is Transform transform)
            {
                Transform copiedTransform = (Transform)copy;
                copiedTransform.localPosition = transform.localPosition;
                copiedTransform.localRotation = transform.localRotation;
                copiedTransform.localScale = transform.localScale;
                return;
            }
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy).enabled = behaviour.enabled;
            }
            // Every instance field is copied, including private and non-serialized ones. Unity's
            // Instantiate copies only serialized fields and leaves the rest at their defaults.
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(source), copies));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
            {
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copiedArray = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copiedArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return copiedArray;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copiedList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copiedList.Add(CopyValue(item, copies));
                }
                return copiedList;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum TouchPhase
    {
        Began,
        Stationary
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool mouseHeld;
        internal static bool mouseHeldLastFrame;
        internal static Vector3 mouse;
        internal static bool fingerDown;
        internal static bool fingerDownLastFrame;
        internal static Vector2 finger;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount
        {
            // At most one touch exists here, and GetTouch reports only Began or Stationary.
            // Unity's touches can also be Moved, Ended or Canceled.
            get { return fingerDown ? 1 : 0; }
        }

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            // A finger is Began only in the frame it went down.
            return new Touch { position = finger, phase = fingerDownLastFrame ? TouchPhase.Stationary : TouchPhase.Began };
        }

        // True only in the frame the button went down.
        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever reported here; Unity also tracks the right and middle buttons,
            // 1 and 2.
            return button == 0 && mouseHeld && !mouseHeldLastFrame;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static float GetAxis(string axisName)
        {
            // The host's value is returned exactly as set, with no smoothing, and an unknown axis
            // gives 0. Unity can smooth axis input and throws an ArgumentException for an axis
            // that is not set up.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        internal static void Reset()
        {
            mouseHeld = mouseHeldLastFrame = fingerDown = fingerDownLastFrame = false;
            axes.Clear();
        }
    }

    public static class Application
    {
        public static bool isQuitting { get; internal set; }

        // Ends the host's run.
        public static void Quit()
        {
            // Only a flag is set here and the frame carries on; Unity shuts down a built player.
            isQuitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal readonly int handle;

        internal Scene(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, Scene> activeSceneChanged;

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.QueueScene(sceneName, mode, false);
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            Engine.QueueScene(sceneName, LoadSceneMode.Additive, true);
        }

        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }

        internal static void RaiseActiveSceneChanged(Scene previous, Scene next)
        {
            try
            {
                activeSceneChanged?.Invoke(previous, next);
            }
            catch (Exception e)
            {
                Engine.Report("activeSceneChanged", e);
            }
        }

        internal static void Reset()
        {
            activeSceneChanged = null;
        }
    }
}
