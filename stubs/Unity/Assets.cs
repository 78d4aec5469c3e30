// Stand-in for the Unity engine: assets. Resources.Load reads the files under every folder named
// Resources in the project, by their path inside that folder without the extension, as
// the engine does: text files as TextAsset, .asset files as ScriptableObjects written as JSON
// (the class named by "m_Script"), .prefab files as blank placeholder game objects and images
// as Texture2D or Sprite. ScriptableObject, TextAsset, and the project's layer names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Serialization.InitFields(so);
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".csv", ".tsv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static List<string> roots;

        private static string projectRoot;

        /// <summary>
        /// The folder that holds the project's Assets: the nearest one above the program with a
        /// stubs folder, unless set.
        /// </summary>
        public static string ProjectRoot
        {
            get
            {
                for (var dir = new DirectoryInfo(AppContext.BaseDirectory); projectRoot == null && dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                        projectRoot = dir.FullName;
                return projectRoot ?? Directory.GetCurrentDirectory();
            }
            set
            {
                projectRoot = value;
                roots = null;
                loaded.Clear();
            }
        }

        /// <summary>Every folder named Resources in the project, outside the stand-ins, tests and example.</summary>
        internal static List<string> Roots
        {
            get
            {
                if (roots == null)
                {
                    roots = Directory.GetDirectories(ProjectRoot)
                        .Where(d => !new[] { "stubs", "tests", "example", "bin", "obj", ".git" }.Contains(Path.GetFileName(d)))
                        .SelectMany(d => Directory.GetDirectories(d, "Resources", SearchOption.AllDirectories))
                        .Where(d => !d.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar) && !d.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
                        .OrderBy(d => d, StringComparer.Ordinal)
                        .ToList();
                }
                return roots;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (loaded.TryGetValue(key, out Object cached) && cached)
                return cached;
            foreach (string root in Roots)
            {
                string dir = Path.GetDirectoryName(Path.Combine(root, path));
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (!string.Equals(Path.GetFileNameWithoutExtension(file), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                        continue;
                    Object asset = Read(file, systemTypeInstance);
                    if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                        return loaded[key] = asset;
                }
            }
            return null;
        }

        private static Object Read(string file, Type wanted)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (TextExtensions.Contains(ext))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (ext == ".asset")
            {
                string json = File.ReadAllText(file);
                string script = (string)JsonNode.Parse(json)["m_Script"];
                Type type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
                if (type == null)
                    return null;
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(json, so);
                asset = so;
            }
            else if (ext == ".prefab")
            {
                var go = new GameObject(name);
                go.isAsset = true;
                asset = go;
            }
            else if (ImageExtensions.Contains(ext))
            {
                // The file's pixels are never read here: every image loads as a blank 2×2 texture,
                // so its width and height are 2, not the image's size as in Unity.
                var texture = new Texture2D(2, 2);
                texture.name = name;
                asset = wanted == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)) : (Object)texture;
            }
            if (asset != null)
                asset.name = name;
            return asset;
        }

        /// <summary>
        /// Does nothing and returns nothing in this stub, unlike Unity, which returns an
        /// AsyncOperation and frees the assets nothing references; the cache of loaded assets is
        /// kept.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void UnloadAll()
        {
            loaded.Clear();
        }
    }

    public struct LayerMask
    {
        private static string[] layers;

        /// <summary>
        /// The engine's built-in layers, and the project's own from its ProjectSettings/Layers.txt
        /// (lines of "index name").
        /// </summary>
        private static string[] Layers
        {
            get
            {
                if (layers == null)
                {
                    layers = new string[32];
                    layers[0] = "Default";
                    layers[1] = "TransparentFX";
                    layers[2] = "Ignore Raycast";
                    layers[4] = "Water";
                    layers[5] = "UI";
                    string file = Path.Combine(Resources.ProjectRoot, "ProjectSettings", "Layers.txt");
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
                        {
                            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                            layers[int.Parse(parts[0])] = parts[1].Trim();
                        }
                    }
                }
                return layers;
            }
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Layers, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? Layers[layer] ?? "" : "";
        }
    }
}
