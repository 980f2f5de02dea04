// Stand-in for Unity: UnityEngine.Resources (prefab views from JSON, WAV files as AudioClip, PNG files as Sprite,
// under <program folder>/Resources), Sprite, AudioClip, AudioSource (kept, never heard) and WWW for local files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public void Play() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static bool referencesLoaded;
        static int scannedAssemblies;
        static List<Type> componentTypes;

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // tries path.json (GameObject prefab), path.wav (AudioClip), path.png (Sprite); null when missing
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type want)
        {
            foreach (var ext in new[] { ".json", ".wav", ".png" })
            {
                var kind = ext == ".json" ? typeof(GameObject) : ext == ".wav" ? typeof(AudioClip) : typeof(Sprite);
                if (!want.IsAssignableFrom(kind)) continue;
                string key = path + ext;
                if (cache.TryGetValue(key, out var o)) return o;
                string file = Path.Combine(Root, key);
                if (!File.Exists(file)) continue;
                if (ext == ".json")
                {
                    try { return LoadPrefab(file, key); }
                    catch (Exception e) { Debug.LogError("Prefab " + key + ": " + e.Message); return null; }
                }
                // The PNG is never read, so the Sprite carries only its name and has no texture,
                // size or pixels, unlike Unity's Sprite.
                o = ext == ".wav" ? LoadWav(file) : new Sprite();
                o.name = Path.GetFileNameWithoutExtension(file);
                cache[key] = o;
                return o;
            }
            return null;
        }

        static AudioClip LoadWav(string file)
        {
            var b = File.ReadAllBytes(file);
            long byteRate = 0, data = 0;
            if (b.Length >= 12 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE")
            {
                for (int pos = 12; pos + 8 <= b.Length;)
                {
                    string id = Encoding.ASCII.GetString(b, pos, 4);
                    long size = BitConverter.ToUInt32(b, pos + 4);
                    if (id == "fmt " && pos + 20 <= b.Length) byteRate = BitConverter.ToUInt32(b, pos + 16);
                    else if (id == "data") data = Math.Min(size, b.Length - pos - 8);
                    pos += (int)(8 + size + (size & 1));
                }
            }
            // The clip holds only this length: the data chunk's byte count divided by the fmt
            // chunk's byte rate, so 88200 bytes at 44100 bytes per second gives 2 s, and a missing
            // byte rate gives 0. Unity's AudioClip also has samples, channels and frequency, which
            // this stub lacks.
            return new AudioClip { length = byteRate > 0 ? data / (float)byteRate : 0f };
        }

        // ---- prefab views (format: name, active, position, components, children) -----------------

        static GameObject LoadPrefab(string file, string key)
        {
            var pending = new List<KeyValuePair<Component, JObject>>();
            var root = Node(JObject.Parse(File.ReadAllText(file)), null, pending, key);
            cache[key] = root;   // before the values, so "res:" references may come back to this prefab
            foreach (var p in pending) Assign(p.Key, p.Value, root, key);
            return root;
        }

        static GameObject Node(JObject j, GameObject parent, List<KeyValuePair<Component, JObject>> pending, string key)
        {
            var g = new GameObject((string)j["name"] ?? "GameObject", false);
            g.asset = true;
            g.self = (bool?)j["active"] ?? true;
            if (j["position"] is JArray pos) g.rt.localPosition = ToVector3(pos);
            if (parent != null) { g.rt.parentT = parent.rt; parent.rt.children.Add(g.rt); }
            if (j["components"] is JArray cs)
                foreach (var ct in cs)
                {
                    string tn = ct.Type == JTokenType.String ? (string)ct : (string)ct["type"];
                    var t = FindType(tn);
                    if (t == null) { Debug.LogError("Prefab " + key + ": unknown component type '" + tn + "' on " + g.name); continue; }
                    var c = typeof(Transform).IsAssignableFrom(t) ? g.rt : g.AddRaw(t);
                    if (ct is JObject o) pending.Add(new KeyValuePair<Component, JObject>(c, o));
                }
            if (j["children"] is JArray children)
                foreach (var ch in children.OfType<JObject>()) Node(ch, g, pending, key);
            return g;
        }

        static void Assign(object target, JObject o, GameObject root, string key)
        {
            // "value" last, so that a slider's min/max are set before its value is clamped
            foreach (var prop in o.Properties().OrderBy(p => p.Name == "value" ? 1 : 0))
            {
                if (prop.Name == "type" && target is Component) continue;
                Type mt = null;
                Action<object> set = null;
                for (var t = target.GetType(); set == null && t != null && t != typeof(object); t = t.BaseType)
                {
                    var f = t.GetField(prop.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) { mt = f.FieldType; set = v => f.SetValue(target, v); }
                }
                if (set == null)
                {
                    var pi = target.GetType().GetProperty(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (pi != null && pi.CanWrite && pi.GetIndexParameters().Length == 0) { mt = pi.PropertyType; set = v => pi.SetValue(target, v); }
                }
                if (set == null) { Debug.LogError("Prefab " + key + ": " + target.GetType().Name + " has no member '" + prop.Name + "'"); continue; }
                try { set(Convert(prop.Value, mt, root, key)); }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Debug.LogError("Prefab " + key + ": cannot set " + target.GetType().Name + "." + prop.Name + ": " + e.Message);
                }
            }
        }

        static object Convert(JToken tok, Type t, GameObject root, string key)
        {
            if (tok.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Newtonsoft.Json.Formatting.None);
            if (t.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(t, (string)tok, true) : Enum.ToObject(t, (long)tok);
            if (t == typeof(Color))
            {
                var a = (JArray)tok;
                return new Color((float)a[0], (float)a[1], (float)a[2], a.Count > 3 ? (float)a[3] : 1f);
            }
            if (t == typeof(Vector3)) return ToVector3((JArray)tok);
            if (t == typeof(Vector2)) return (Vector2)ToVector3((JArray)tok);
            if (t == typeof(GameObject)) return Ref((string)tok, root, key);
            if (typeof(Component).IsAssignableFrom(t))
            {
                var g = Ref((string)tok, root, key);
                var c = g == null ? null : g.GetComponent(t);
                if (g != null && c == null) Debug.LogError("Prefab " + key + ": no " + t.Name + " on '" + (string)tok + "'");
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = Load((string)tok, t);
                if (o == null) Debug.LogError("Prefab " + key + ": no " + t.Name + " at Resources/" + (string)tok);
                return o;
            }
            if (t.IsArray)
            {
                var a = (JArray)tok;
                var arr = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) arr.SetValue(Convert(a[i], t.GetElementType(), root, key), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (JArray)tok) list.Add(Convert(x, t.GetGenericArguments()[0], root, key));
                return list;
            }
            if (tok is JObject jo && !t.IsPrimitive)
            {
                var inst = Ser.New(t);
                Assign(inst, jo, root, key);
                return inst;
            }
            return tok.ToObject(t);
        }

        static Vector3 ToVector3(JArray a)
        {
            return new Vector3(a.Count > 0 ? (float)a[0] : 0f, a.Count > 1 ? (float)a[1] : 0f, a.Count > 2 ? (float)a[2] : 0f);
        }

        // "" = the prefab root, "A/B" = Transform.Find path inside the prefab, "res:Prefabs/X" = another prefab asset
        static GameObject Ref(string s, GameObject root, string key)
        {
            GameObject g;
            if (s.StartsWith("res:")) g = Load<GameObject>(s.Substring(4));
            else if (s.Length == 0) g = root;
            else g = root.rt.Find(s)?.gameObject;
            if (g == null) Debug.LogError("Prefab " + key + ": no object '" + s + "'");
            return g;
        }

        // a component type by full name or unique simple name, among all loaded assemblies that use this stand-in
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var found)) return found;
            if (!referencesLoaded)
            {
                referencesLoaded = true;
                var entry = Assembly.GetEntryAssembly();
                if (entry != null)
                    foreach (var an in entry.GetReferencedAssemblies())
                        try { Assembly.Load(an); } catch (Exception) { }
            }
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies.Length != scannedAssemblies)
            {
                scannedAssemblies = assemblies.Length;
                var own = typeof(Component).Assembly;
                componentTypes = new List<Type>();
                foreach (var asm in assemblies)
                {
                    if (asm != own && !asm.GetReferencedAssemblies().Any(a => a.Name == own.GetName().Name)) continue;
                    Type[] ts;
                    try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                    componentTypes.AddRange(ts.Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters));
                }
            }
            found = componentTypes.FirstOrDefault(x => x.FullName == name);
            if (found == null)
            {
                var simple = componentTypes.Where(x => x.Name == name).ToList();
                if (simple.Count == 1) found = simple[0];
                else if (simple.Count > 1) Debug.LogError("Component type name '" + name + "' is ambiguous: " + string.Join(", ", simple.Select(x => x.FullName)));
            }
            if (found != null) types[name] = found;
            return found;
        }
    }

    // reads a local path or file:// URL at once ("file:////a/b" -> "/a/b")
    public class WWW
    {
        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) path = "/" + path.Substring(5).TrimStart('/');
            // A missing or unreadable file leaves the text empty and reports nothing, whereas
            // Unity's WWW fills in its error property.
            try { text = File.ReadAllText(path); }
            catch (Exception) { text = ""; }
        }

        public bool isDone { get { return true; } }
        public string text { get; }
    }
}
