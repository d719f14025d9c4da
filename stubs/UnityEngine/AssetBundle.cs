// Stand-in for Unity's AssetBundle and AssetBundleManifest (the engine is not to be had here).
// A bundle is a text file: '#' starts a comment, each line is "Path: Type Type ...". A path with
// no '/' is an asset (a prefab with its components, or a Sprite, AudioClip or
// AssetBundleManifest); "Prefab/child" lines give a child of that prefab its components.
// Instantiating a prefab builds it as listed and fills its components' null public or
// [SerializeField] fields of Unity types, as the prefab would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private static Dictionary<string, Type> s_Types;
        private readonly Dictionary<string, string[]> m_Lines = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private string m_Folder;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = new AssetBundle { name = Path.GetFileName(path), m_Folder = Path.GetDirectoryName(path) };
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Split('#')[0].Trim();
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    bundle.m_Lines[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        /// <summary>
        /// The type argument plays no part here: the kind of asset comes from the bundle's line for
        /// the name, so the generic overload gives null only when that kind does not cast to T.
        /// Unity looks for an asset of the asked type.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            Object asset;
            string[] types;
            if (m_Assets.TryGetValue(name, out asset) || !m_Lines.TryGetValue(name, out types) || name.Contains("/"))
            {
                return asset;
            }
            if (types.Length == 1 && types[0] == "Sprite")
            {
                asset = new Sprite();
            }
            else if (types.Length == 1 && types[0] == "AudioClip")
            {
                asset = new AudioClip();
            }
            else if (types.Length == 1 && types[0] == "AssetBundleManifest")
            {
                asset = new AssetBundleManifest { m_Folder = m_Folder };
            }
            else
            {
                // A prefab: a template that lives outside the scene until it is instantiated.
                GameObject prefab = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                prefab.m_Bundle = this;
                asset = prefab;
            }
            asset.name = name;
            m_Assets[name] = asset;
            return asset;
        }

        internal GameObject Build(string prefab)
        {
            GameObject root = Make(prefab, m_Lines[prefab], null);
            List<GameObject> built = new List<GameObject> { root };
            foreach (KeyValuePair<string, string[]> line in m_Lines)
            {
                if (line.Key.StartsWith(prefab + "/", StringComparison.OrdinalIgnoreCase))
                {
                    Transform parent = root.transform;
                    string[] path = line.Key.Split('/');
                    for (int i = 1; i < path.Length - 1; i++)
                    {
                        parent = Child(parent, path[i]) ?? Make(path[i], new string[0], parent).transform;
                    }
                    built.Add(Make(path[path.Length - 1], line.Value, parent));
                }
            }
            foreach (GameObject go in built)
            {
                Fill(go);
            }
            return root;
        }

        private static GameObject Make(string name, string[] typeNames, Transform parent)
        {
            List<Type> types = new List<Type>();
            foreach (string typeName in typeNames)
            {
                types.Add(TypeOf(typeName));
            }
            GameObject go = new GameObject(name, types.ToArray());
            go.transform.SetParent(parent, false);
            return go;
        }

        private static Transform Child(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).name == name)
                {
                    return parent.GetChild(i);
                }
            }
            return null;
        }

        private static Type TypeOf(string name)
        {
            if (s_Types == null)
            {
                s_Types = new Dictionary<string, Type>();
                foreach (Type t in typeof(AssetBundle).Assembly.GetTypes())
                {
                    Type known;
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (!s_Types.TryGetValue(t.Name, out known) || (known.Namespace != null && t.Namespace == null)))
                    {
                        s_Types[t.Name] = t;
                    }
                }
            }
            Type type;
            if (!s_Types.TryGetValue(name, out type))
            {
                throw new ArgumentException("No component type named " + name);
            }
            return type;
        }

        // Fills null Unity-typed fields as a saved prefab would: Transform with the object's own
        // transform, GameObject with a new child, other components with the listed child of the
        // field's name or a new one; arrays are empty.
        private static void Fill(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Transform)
                {
                    continue;
                }
                foreach (FieldInfo f in StandIn.SerializedFields(c.GetType()))
                {
                    Type type = f.FieldType;
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (type.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type == typeof(Transform))
                    {
                        f.SetValue(c, go.transform);
                    }
                    else if (type == typeof(GameObject))
                    {
                        f.SetValue(c, Make(f.Name, new string[0], go.transform));
                    }
                    else if (typeof(Component).IsAssignableFrom(type) && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
                    {
                        Transform child = Child(go.transform, f.Name);
                        GameObject holder = child != null ? child.gameObject : Make(f.Name, new[] { type.Name }, go.transform);
                        if (holder.GetComponent(type) == null)
                        {
                            holder.AddComponent(type);
                        }
                        f.SetValue(c, holder.GetComponent(type));
                        if (child == null)
                        {
                            Fill(holder);
                        }
                    }
                }
            }
        }
    }

    public class AssetBundleManifest : Object
    {
        internal string m_Folder;

        // The other bundle files in the manifest bundle's folder.
        public string[] GetAllAssetBundles()
        {
            List<string> names = new List<string>();
            // Any file in the folder counts, whether it is a bundle or not; Unity reads the bundle
            // names recorded in the manifest.
            foreach (string file in Directory.GetFiles(m_Folder))
            {
                string name = Path.GetFileName(file);
                if (!string.Equals(name, Path.GetFileName(m_Folder), StringComparison.OrdinalIgnoreCase))
                {
                    names.Add(name);
                }
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }
    }
}
