// A stand-in for the Unity engine, the game's host, which is not rebuilt here. It is written from the
// scripts' calls and holds only the members that they call, plus the few that the player (example/)
// needs to drive them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
        }

        // On screen only while it and its parents are active.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour
    {
        public bool enabled = true;
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    // Positions only: a child's world position is its parent's plus its own offset.
    public class Transform
    {
        public GameObject gameObject;
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // The child stays where it stands in the world.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }
    }

    // An orthographic camera: orthographicSize is half the height of the view in world units.
    public class Camera : MonoBehaviour
    {
        public static Camera main;
        public float orthographicSize = 5f;
        public int pixelWidth, pixelHeight;

        public Camera()
        {
            main = this;
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            float width = orthographicSize * 2f * pixelWidth / pixelHeight;
            return transform.position + new Vector3((point.x - 0.5f) * width, (point.y - 0.5f) * orthographicSize * 2f, point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return ViewportToWorldPoint(new Vector3(point.x / pixelWidth, point.y / pixelHeight, point.z));
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    // The player sets deltaTime and time each frame; timeScale is one value for the whole run.
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    // The player sets the key that went down this frame and the pointer's pixel position.
    public static class Input
    {
        public static KeyCode keyDown;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float value)
        {
            return (int)Math.Floor(value);
        }
    }

    // Kept in memory while the player runs.
    public static class PlayerPrefs
    {
        public static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue)
        {
            return floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Application
    {
        public static bool hasQuit;

        // Ends the player after this frame.
        public static void Quit()
        {
            hasQuit = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // The player sets the build's scene list and loads the scene asked for at the end of the frame.
    public static class SceneManager
    {
        public static string[] sceneNames = new string[0];
        public static int activeIndex = -1, loadIndex = -1;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }

        public static void LoadScene(int buildIndex)
        {
            loadIndex = buildIndex;
        }

        public static void LoadScene(string name)
        {
            int buildIndex = Array.IndexOf(sceneNames, name);
            if (buildIndex < 0)
            {
                Console.WriteLine("Scene '" + name + "' is not in the build's scene list");
                return;
            }
            loadIndex = buildIndex;
        }
    }
}
