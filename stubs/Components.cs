// Stand-in for the Unity engine's components and services that src/ calls: PlayerPrefs, renderers
// and materials, colliders and raycasts, audio, UI (Text, Image, Button) and the NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Saved values, kept in a small text file so that progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file's path: the PLAYERPREFS_FILE variable, else player.prefs here.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Values.TryGetValue(key, out string v) ? v : "0";

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) => int.Parse(Get(key), CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key) => float.Parse(Get(key), CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        /// <summary>The renderer's own materials, so colouring one recolours only this renderer.</summary>
        public Material[] materials = { new Material() };
        public Material material => materials[0];
    }

    /// <summary>A sphere of radius 1 round its object, for raycasts.</summary>
    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = float.MaxValue;
            Vector3 dir = direction * (1 / direction.magnitude);
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null) continue;
                Vector3 oc = o.transform.position - origin;
                float along = Vector3.Dot(oc, dir), across = oc.magnitude * oc.magnitude - along * along;
                if (oc.magnitude < 1 || along < 0 || across > 1) continue;
                float at = along - (float)Math.Sqrt(1 - across);
                if (at <= maxDistance && at < best)
                {
                    best = at;
                    hitInfo = new RaycastHit { collider = c, point = origin + dir * at };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object
    {
        public string name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination each frame.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        Vector3 target;
        /// <summary>Distance left on the path last worked out, which a new destination leaves as it was.</summary>
        public float remainingDistance { get; private set; }
        /// <summary>True from a new destination until the agent's next frame works out its path.</summary>
        public bool pathPending { get; private set; }

        public Vector3 destination
        {
            get => target;
            set { target = value; pathPending = true; }
        }

        void Update()
        {
            pathPending = false;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            remainingDistance = Vector3.Distance(transform.position, target);
        }
    }
}
