// Stand-in for the Unity engine: the device and the player. Application (product name, system
// language from the machine's locale, platform), UnityEngine.Device.Application, Screen,
// Debug (the console), and PlayerPrefs kept in a JSON file across runs (PlayerPrefs.FilePath
// sets the file, so that tests run apart).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        private static RuntimePlatform? platformOverride;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The player's product name: the product of the program that runs the game.</summary>
        public static string productName
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry?.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? entry?.GetName().Name ?? "";
            }
        }

        /// <summary>
        /// A fixed value in this stub; Unity returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0";

        public static bool isEditor => false;

        public static bool isPlaying => true;

        /// <summary>
        /// This stub uses the folder of the PlayerPrefs file; in Unity the path depends on the
        /// platform and on the company and product names.
        /// </summary>
        public static string persistentDataPath => Path.GetDirectoryName(PlayerPrefs.FilePath);

        /// <summary>The platform of this machine; a test may set the device's platform.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (platformOverride.HasValue)
                    return platformOverride.Value;
                if (OperatingSystem.IsMacOS())
                    return RuntimePlatform.OSXPlayer;
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
            }
            // Unity's Application.platform has no setter; in this stub, a value set here is
            // returned from then on.
            set { platformOverride = value; }
        }

        /// <summary>The language of the current UI culture, as the device reports its own.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    string n = culture.Name;
                    return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO")
                        ? SystemLanguage.ChineseTraditional
                        : SystemLanguage.ChineseSimplified;
                }
                if (culture.TwoLetterISOLanguageName == "iv")
                    return SystemLanguage.Unknown;
                foreach (SystemLanguage language in Enum.GetValues(typeof(SystemLanguage)))
                {
                    if (language.ToString() == culture.Parent.EnglishName || language.ToString() == culture.EnglishName)
                        return language;
                }
                return culture.TwoLetterISOLanguageName switch
                {
                    "nb" or "nn" or "no" => SystemLanguage.Norwegian,
                    "sr" or "hr" or "bs" => SystemLanguage.SerboCroatian,
                    _ => SystemLanguage.Unknown
                };
            }
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub until SetResolution is called; Unity reports the real
        /// screen size.
        /// </summary>
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// This stub only stores the numbers and ignores fullscreen; Unity changes the display.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        /// <summary>
        /// The context is ignored in this stub; Unity uses it to point at the object in the Editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, "", type);
        }
    }

    public static class PlayerPrefs
    {
        private static string filePath;
        private static Dictionary<string, JsonElement> values;

        /// <summary>The file that keeps the values; PLAYERPREFS_FILE, else one per product under the user's data folder.</summary>
        public static string FilePath
        {
            get
            {
                return filePath ??= Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity3d", Application.productName, "playerprefs.json");
            }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        /// <summary>
        /// In this stub, each Set writes the whole file at once; Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.Device
{
    /// <summary>The device's view of the player's Application values.</summary>
    public static class Application
    {
        public static string productName => UnityEngine.Application.productName;

        public static RuntimePlatform platform => UnityEngine.Application.platform;

        public static SystemLanguage systemLanguage => UnityEngine.Application.systemLanguage;
    }
}
