// Stand-in for Unity's engine, not Unity's code: the device, saved preferences, audio (no sound
// device), physics components (no physics world), the camera (no renderer) and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Any culture outside these five languages gives English here, where Unity reports the
    /// device's own language.
    /// </summary>
    public enum SystemLanguage { English, French, German, Italian, Spanish, Turkish }

    public static class Application
    {
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "fr" => SystemLanguage.French,
            "tr" => SystemLanguage.Turkish,
            "it" => SystemLanguage.Italian,
            "es" => SystemLanguage.Spanish,
            "de" => SystemLanguage.German,
            _ => SystemLanguage.English,
        };

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
    }

    // Kept in a file, so a later run sees what an earlier one saved.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        /// <summary>
        /// Each Set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FilePath);
        }
    }

    public static class QualitySettings
    {
        // No renderer here: the level has nothing to change.
        public static void SetQualityLevel(int index)
        {
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Made from a name alone here; Unity makes clips with AudioClip.Create.
        /// </summary>
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        float level = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get => level; set => level = Mathf.Clamp(value, 0f, 1f); }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop; in Unity it turns
        /// false once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        // No sound device: the one-shot is reported on the console.
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public class Camera : Component
    {
        public float nearClipPlane = .3f;
        public float fieldOfView = 60f;
        public bool orthographic;
    }

    public class Canvas : Component
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
