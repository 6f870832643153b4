// Stand-in for Unity's Resources folder, prefab assets and PlayerPrefs. Resources/<path>.json is a
// prefab (or a ScriptableObject's fields), Resources/<path>.png a texture or sprite,
// Resources/<path>.wav an audio clip, all read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The asset at path, or null when there is none, as in Unity.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // The key holds the requested type, so Load<Texture> and Load<Texture2D> of one path
            // give two distinct objects, where Unity returns the same asset for both.
            string key = typeof(T).Name + ":" + path;
            if (cache.TryGetValue(key, out var hit)) return hit as T;
            Object o = null;
            string file = Path.Combine(Root, path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".json"))
                o = Prefab.Build(JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement);
            else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".json"))
            {
                o = (Object)Activator.CreateInstance(typeof(T));
                foreach (var p in JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement.EnumerateObject())
                    Prefab.SetMember(o, p.Name, p.Value);
            }
            else if (File.Exists(file + ".png") && (typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Texture)))
            {
                var tex = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                tex.LoadImage(File.ReadAllBytes(file + ".png"));
                o = tex;
            }
            else if (File.Exists(file + ".png") && typeof(T) == typeof(Sprite))
            {
                var tex = Load<Texture2D>(path);
                o = new Sprite { name = tex.name, texture = tex, textureRect = new Rect(0, 0, tex.width, tex.height) };
            }
            else if (File.Exists(file + ".wav") && typeof(T) == typeof(AudioClip))
                o = new AudioClip { name = Path.GetFileName(path) };
            if (o != null && o.name == string.Empty) o.name = Path.GetFileName(path);
            if (o != null) cache[key] = o;
            return o as T;
        }
    }

    /// <summary>Builds a prefab asset from its JSON: name, active, pos, size, angle, scale, tag, components by type name, children, prefab.</summary>
    internal static class Prefab
    {
        internal static GameObject Build(JsonElement e)
        {
            GameObject go;
            if (e.TryGetProperty("prefab", out var nested))
            {
                var inner = Resources.Load<GameObject>(nested.GetString()) ?? throw new FileNotFoundException("prefab " + nested.GetString());
                go = Engine.CloneTree(inner, new Dictionary<Object, Object>());
            }
            else go = new GameObject("", true);
            go.name = e.TryGetProperty("name", out var n) ? n.GetString() : go.name;
            var rt = (RectTransform)go.transform;
            foreach (var p in e.EnumerateObject())
                switch (p.Name)
                {
                    case "active": go.SetActiveSilently(p.Value.GetBoolean()); break;
                    case "pos": rt.anchoredPosition = (Vector2)Convert(p.Value, typeof(Vector2)); break;
                    case "size": rt.sizeDelta = (Vector2)Convert(p.Value, typeof(Vector2)); break;
                    case "angle": rt.localEulerAngles = new Vector3(0, 0, p.Value.GetSingle()); break;
                    case "scale": rt.localScale = (Vector3)Convert(p.Value, typeof(Vector3)); break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "components":
                        foreach (var c in p.Value.EnumerateObject())
                        {
                            var type = FindType(c.Name) ?? throw new TypeLoadException("component " + c.Name);
                            var comp = go.components.FirstOrDefault(x => x.GetType() == type);
                            if (comp == null) { comp = (Component)Activator.CreateInstance(type, true); comp.gameObject = go; go.components.Add(comp); }
                            foreach (var f in c.Value.EnumerateObject()) SetMember(comp, f.Name, f.Value);
                        }
                        break;
                    case "children":
                        foreach (var ch in p.Value.EnumerateArray())
                        {
                            var cg = Build(ch);
                            cg.transform.mParent = rt;
                            rt.children.Add(cg.transform);
                        }
                        break;
                }
            return go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return types[name] = t;
        }

        internal static void SetMember(object target, string name, JsonElement v)
        {
            var type = target.GetType();
            var f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            if (f != null) { f.SetValue(target, Convert(v, f.FieldType)); return; }
            var p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new MissingMemberException(type.Name, name);
            p.SetValue(target, Convert(v, p.PropertyType));
        }

        static object Convert(JsonElement v, Type t)
        {
            float F(int i) => v[i].GetSingle();
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (t == typeof(Vector3)) return new Vector3(F(0), F(1), v.GetArrayLength() > 2 ? F(2) : 0);
            if (t == typeof(Color)) return new Color(F(0), F(1), F(2), v.GetArrayLength() > 3 ? F(3) : 1);
            if (t == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
            if (t == typeof(Sprite)) return Resources.Load<Sprite>(v.GetString());
            if (t == typeof(Texture) || t == typeof(Texture2D)) return Resources.Load<Texture2D>(v.GetString());
            if (t == typeof(AudioClip)) return Resources.Load<AudioClip>(v.GetString());
            if (t == typeof(Vector3[])) return v.EnumerateArray().Select(a => new Vector3(a[0].GetSingle(), a[1].GetSingle(), 0)).ToArray();
            if (t == typeof(Vector2[])) return v.EnumerateArray().Select(a => new Vector2(a[0].GetSingle(), a[1].GetSingle())).ToArray();
            throw new NotSupportedException("prefab value of type " + t.Name);
        }
    }

    /// <summary>Kept in a JSON file so values outlast a run; UNITY_PLAYERPREFS names the file.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Ints and strings share one string table here, so GetInt parses whatever SetString stored
        /// and throws on text, where Unity keeps the types apart; floats, HasKey and DeleteKey are
        /// absent.
        /// </summary>
        static Dictionary<string, string> data;
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string s && s != ""
            ? s : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LevelEditor", "PlayerPrefs.json");
        static string loadedFrom;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    data = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        public static string GetString(string key, string def = "") => Data.TryGetValue(key, out var v) ? v : def;
        public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : def;
        public static void SetString(string key, string value) => Data[key] = value;
        public static void SetInt(string key, int value) => Data[key] = value.ToString(CultureInfo.InvariantCulture);
        /// <summary>
        /// Values reach the file only when Save is called, while Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}
