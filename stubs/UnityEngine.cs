// Stand-in for the Unity engine: not Unity, only the members that this project's scripts call,
// doing the engine's part for them (active objects, components, a player loop that calls Start and
// Update and resumes coroutines, a fixed frame time). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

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

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        /// <summary>Interpolates from a to b, with t clamped to [0, 1].</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        /// <summary>A fixed frame time, so that runs repeat exactly.</summary>
        public static float deltaTime => 1f / 60f;
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal readonly float secondes;

        public WaitForSeconds(float seconds)
        {
            secondes = seconds;
        }
    }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> enfants = new List<Transform>();
        private Transform parent;

        public Vector3 localPosition;
        /// <summary>
        /// Stored as given: a negative angle reads back negative here, whereas Unity derives
        /// eulerAngles from the rotation and returns angles in [0, 360).
        /// </summary>
        public Vector3 eulerAngles;

        /// <summary>World position: the parent's position plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get
            {
                var origine = parent == null ? new Vector3() : parent.position;
                return new Vector3(origine.x + localPosition.x, origine.y + localPosition.y, origine.z + localPosition.z);
            }
            set
            {
                var origine = parent == null ? new Vector3() : parent.position;
                localPosition = new Vector3(value.x - origine.x, value.y - origine.y, value.z - origine.z);
            }
        }

        public void SetParent(Transform nouveauParent)
        {
            parent?.enfants.Remove(this);
            parent = nouveauParent;
            parent.enfants.Add(this);
        }

        public Transform GetChild(int index)
        {
            return enfants[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool demarre;

        /// <summary>Runs the coroutine at once up to its first yield, then the player loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Avancer(new PlayerLoop.Coroutine { routine = routine });
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
    }

    public class Material
    {
        private readonly Dictionary<string, float> proprietes = new Dictionary<string, float>();
        private readonly HashSet<string> motsCles = new HashSet<string>();

        public Color color = new Color(1f, 1f, 1f, 1f);
        public int renderQueue = -1;

        public float GetFloat(string nom)
        {
            return proprietes.TryGetValue(nom, out var valeur) ? valeur : 0f;
        }

        public void SetFloat(string nom, float valeur)
        {
            proprietes[nom] = valeur;
        }

        public void SetInt(string nom, int valeur)
        {
            proprietes[nom] = valeur;
        }

        public void EnableKeyword(string motCle)
        {
            motsCles.Add(motCle);
        }

        public void DisableKeyword(string motCle)
        {
            motsCles.Remove(motCle);
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// One material per renderer, shared by every reader; in Unity, reading material also gives
        /// an instance owned by that renderer.
        /// </summary>
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// The engine's frame: Start once, then Update, on every behaviour whose object is active
    /// (private methods found by name), then each running coroutine resumed once.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Coroutine
        {
            public IEnumerator routine;
            public float reprise;
        }

        /// <summary>Seconds since the first frame, read by WaitForSeconds.</summary>
        private static float horloge;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void Frame()
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.gameObject.activeSelf && !behaviour.demarre)
                {
                    behaviour.demarre = true;
                    Appeler(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                // Only the behaviour's own object's flag is checked, so a script whose parent is
                // inactive still runs here, unlike in Unity, which also requires the parents to be
                // active.
                if (behaviour.gameObject.activeSelf && behaviour.demarre)
                {
                    Appeler(behaviour, "Update");
                }
            }

            var enCours = coroutines.ToArray();
            coroutines.Clear();
            foreach (var coroutine in enCours)
            {
                if (horloge >= coroutine.reprise)
                {
                    Avancer(coroutine);
                }
                else
                {
                    coroutines.Add(coroutine);
                }
            }
            horloge += Time.deltaTime;
        }

        internal static void Avancer(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.reprise = coroutine.routine.Current is WaitForSeconds attente ? horloge + attente.secondes : 0f;
                coroutines.Add(coroutine);
            }
        }

        private static void Appeler(MonoBehaviour behaviour, string methode)
        {
            behaviour.GetType()
                .GetMethod(methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(behaviour, null);
        }
    }
}

// Namespaces that the scripts import without using any of their types.
namespace UnityEngine.Events { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { }
namespace UnityEngine.SocialPlatforms { }
