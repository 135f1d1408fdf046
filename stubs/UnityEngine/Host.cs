// Stand-in for the Unity engine (UnityEngine): the engine's own part around the scripts. World holds
// the running objects; Host is the one entry for the program that does Unity's part (the example,
// the tests): the scene list, frames, input, prefabs and a reset.
using System;
using System.Collections.Generic;
using System.IO;
using Rewired;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static string sceneToLoad;

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if ((object)obj != null)
            {
                doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
            }
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = false;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localAngle = source.transform.localAngle;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component clone = (Component)c.CloneRaw();
                    clone.gameObject = copy;
                    (clone as MonoBehaviour)?.ResetClone();
                    copy.components.Add(clone);
                    map[c] = clone;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localAngle = child.localAngle;
            }
            copy.activeSelf = source.activeSelf;
            return copy;
        }

        // References inside the copy point at the copy, as with Unity's Instantiate.
        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Object o in new List<Object>(map.Values))
            {
                if (o is Component c && !(c is Transform))
                {
                    Remap(c, map);
                }
            }
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Object[] array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] != null && map.TryGetValue(array[i], out Object item))
                            {
                                copy.SetValue(item, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (messages && go.activeInHierarchy)
                {
                    go.HierarchyChanged(false);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject, messages);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c, messages);
                }
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && messages)
                {
                    if (c.gameObject.activeInHierarchy)
                    {
                        b.Deactivate();
                    }
                    if (b.awoken)
                    {
                        b.Send("OnDestroy");
                    }
                }
                if (!(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                }
            }
            obj.destroyed = true;
        }

        internal static void EndOfFrame()
        {
            DestroyDue();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.ToArray())
                {
                    GameObject root = go.transform.root.gameObject;
                    if (!root.kept && !root.prefab)
                    {
                        DestroyNow(root, true);
                    }
                }
                SceneManager.Activate(scene);
                DestroyDue();
            }
        }

        private static void DestroyDue()
        {
            foreach (var entry in doomed.ToArray())
            {
                if (Time.now + 1e-6 >= entry.Value)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key, true);
                }
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go, false);
            }
            doomed.Clear();
            sceneToLoad = null;
        }
    }

    public static class Host
    {
        // The scenes of the build, in build index order.
        public static string[] Scenes = new string[0];

        // Clears every object, the clock, input, saved preferences' folder and Steam, for a new run.
        public static void Reset(string persistentDataPath)
        {
            World.Clear();
            Application.Clear();
            SceneManager.Clear();
            Time.Clear();
            Input.Clear();
            ReInput.Clear();
            Facepunch.Steamworks.Client.Clear();
            Physics2D.Clear();
            Random.InitState(0);
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
        }

        // One frame: Start, then a fixed step with physics, Update, coroutines and invokes, and at
        // its end the destroys and the scene load that were asked for.
        public static void Frame()
        {
            Time.Advance();
            Input.Advance();
            ReInput.Advance();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in World.objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            // One FixedUpdate and physics step per frame while time runs, whereas Unity runs as
            // many fixed steps as the elapsed time needs, possibly none.
            if (Time.timeScale > 0)
            {
                Send(behaviours, "FixedUpdate");
                Physics2D.Step();
            }
            Send(behaviours, "Update");
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.RunScheduled();
                }
            }
            World.EndOfFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // Runs frames for this many seconds of game time at a time scale of 1.
        public static void Seconds(float seconds)
        {
            Frames((int)Math.Round(seconds / Time.fixedDeltaTime));
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Live(b))
                {
                    b.Send(message);
                }
            }
        }

        // Keeps the object out of the running scene, as a prefab asset; Instantiate copies it in.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            go.activeSelf = true;
            return go;
        }

        // A key pressed in the next frame.
        public static void Press(KeyCode key)
        {
            Input.next.Add(key);
        }

        // A Rewired action pressed in the next frame, from the keyboard or the given joystick.
        public static void Press(string action, Controller from = null)
        {
            ReInput.Press(action, from);
        }

        // A Rewired axis held at value from the next frame on, until held again.
        public static void Hold(string action, float value, Controller from = null)
        {
            ReInput.Hold(action, value, from);
        }

        public static Joystick AttachJoystick(string name)
        {
            return ReInput.Attach(name);
        }

        // The Steam user that the next Client signs in as.
        public static string SteamUser
        {
            set { Facepunch.Steamworks.Client.user = value; }
        }
    }
}
