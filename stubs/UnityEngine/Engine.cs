// Stands in for the Unity engine: its player's frame loop, scene loading, time, input, prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The player loop: the start calls Frame once for each frame to run.</summary>
    public static class Engine
    {
        public static void Frame()
        {
            SceneManager.LoadAsked();
            Input.NextFrame();
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            if (Time.timeScale > 0)
            {
                // Here FixedUpdate and the Rigidbody and NavMeshAgent moves run once per frame
                // rather than at Unity's fixed rate, and bodies feel no gravity or collisions.
                foreach (MonoBehaviour script in Scripts()) script.Call("FixedUpdate");
                foreach (GameObject obj in GameObject.All().Where(o => o.activeInHierarchy))
                {
                    Rigidbody body = obj.GetComponent<Rigidbody>();
                    if (body != null) obj.transform.position += body.velocity * Time.deltaTime;
                    obj.GetComponent<NavMeshAgent>()?.Move();
                }
            }
            foreach (MonoBehaviour script in Scripts()) script.Call("Update");
            MonoBehaviour.ResumeCoroutines();
            MonoBehaviour.EndFrame();
        }

        static List<MonoBehaviour> Scripts() =>
            GameObject.All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame counts as 0.02 s scaled by timeScale; Unity measures the real duration of
        /// each frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { LeftShift }

    /// <summary>The input device: the start sets the held axes and keys.</summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        internal static void NextFrame()
        {
            released = new HashSet<KeyCode>(heldBefore.Except(held));
            heldBefore = new HashSet<KeyCode>(held);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool ended;
        /// <summary>
        /// Unlike Unity's, this ends nothing by itself; the flag only stops the input loop in
        /// Program.
        /// </summary>
        public static void Quit() => ended = true;
    }

    /// <summary>Ints by key, kept in a plain text file so they outlive the run.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        static Dictionary<string, int> Read() => !File.Exists(path) ? new Dictionary<string, int>() :
            File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            // Written to the file at once; Unity writes preferences to disk when the application
            // quits or Save is called.
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    /// <summary>Gizmos are drawn only in the editor, so nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public GameObject[] GetRootGameObjects() => GameObject.roots.Select(t => t.gameObject).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The build's scenes by index, each a builder of its objects.</summary>
        public static List<Action> build = new List<Action>();
        static int active = -1, asked = -1;

        /// <summary>Acts in the next frame, as in the engine.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < build.Count) asked = sceneBuildIndex;
            else Debug.Log("Error: scene " + sceneBuildIndex + " is not in the build");
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        internal static void LoadAsked()
        {
            if (asked < 0) return;
            active = asked;
            asked = -1;
            GameObject.roots.Clear();
            build[active]();
        }
    }
}
