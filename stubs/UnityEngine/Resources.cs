// Stand-in for the Unity engine: Resources.Load (prefab text files, data tables) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }

    /// Reads AppContext.BaseDirectory/Resources/<path>.txt; null when the file is missing.
    /// A prefab file has one line per node: "<path> [ComponentTypeName ...] [@off]", "." being
    /// the root (named after the file); parents come first and the line order is the sibling
    /// order; '#' lines and blank lines are skipped. Prefabs come back as templates outside the
    /// scene (no Awake); Object.Instantiate makes the live copy.
    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only prefab text is read here; Unity's untyped Load returns whatever asset sits at
            // the path.
            return LoadPrefab(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string text = ReadText(path);
                return text == null ? null : (T)(Object)new TextAsset(text) { name = Path.GetFileName(path) };
            }
            if (typeof(T).IsAssignableFrom(typeof(GameObject)))
            {
                return (T)(Object)LoadPrefab(path);
            }
            // Any other asset type gives null in this stub, while Unity loads textures, audio
            // clips and other asset types from Resources.
            return null;
        }

        private static string ReadText(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        private static GameObject LoadPrefab(string path)
        {
            string text = ReadText(path);
            if (text == null)
            {
                return null;
            }
            Dictionary<string, Type> types = ComponentTypes();
            Dictionary<string, GameObject> nodes = new Dictionary<string, GameObject>();
            GameObject root = null;
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string nodePath = words[0];
                GameObject go;
                if (nodePath == ".")
                {
                    go = new GameObject(Path.GetFileName(path), false);
                    root = go;
                }
                else
                {
                    int slash = nodePath.LastIndexOf('/');
                    string parentPath = slash < 0 ? "." : nodePath.Substring(0, slash);
                    GameObject parent;
                    if (!nodes.TryGetValue(parentPath, out parent))
                    {
                        throw new FormatException("Prefab " + path + ": the parent of '" + nodePath + "' is not defined before it.");
                    }
                    go = new GameObject(nodePath.Substring(slash + 1), false);
                    go.transform.SetParent(parent.transform);
                }
                nodes[nodePath] = go;
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i] == "@off")
                    {
                        go.m_activeSelf = false;
                        continue;
                    }
                    Type type;
                    if (!types.TryGetValue(words[i], out type))
                    {
                        throw new FormatException("Prefab " + path + ": unknown component type '" + words[i] + "'.");
                    }
                    go.AddComponentInternal(type, false);
                }
            }
            return root;
        }

        // Component types by simple name, in the assemblies of UnityEngine's load context that
        // are UnityEngine or reference it.
        private static Dictionary<string, Type> ComponentTypes()
        {
            Assembly engine = typeof(GameObject).Assembly;
            Dictionary<string, Type> types = new Dictionary<string, Type>();
            foreach (Assembly asm in AssemblyLoadContext.GetLoadContext(engine).Assemblies)
            {
                if (asm != engine && !ReferencesEngine(asm))
                {
                    continue;
                }
                Type[] all;
                try
                {
                    all = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                {
                    if (t != null && !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && !types.ContainsKey(t.Name))
                    {
                        types[t.Name] = t;
                    }
                }
            }
            return types;
        }

        private static bool ReferencesEngine(Assembly asm)
        {
            foreach (AssemblyName name in asm.GetReferencedAssemblies())
            {
                if (name.Name == "UnityEngine")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
