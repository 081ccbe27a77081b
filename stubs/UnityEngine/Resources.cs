// Stand-in for Unity's engine: Resources (text assets and .prefab files from AppContext.BaseDirectory/Resources,
// blank placeholders for art and sound), TextAsset, AsyncOperation and ResourceRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityHost;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        internal bool m_Done;
        internal string m_Scene;
        internal int m_Frame;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly string[] s_TextExt = { ".json", ".txt", ".xml", ".bytes" };
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var t = systemTypeInstance;
            // Art and sound never load from disk: any path, even one with no asset, gives a cached
            // blank object, unlike Unity, which gives null for a missing asset.
            if (t == typeof(Sprite) || t == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(t))
                return Placeholder(path, t);
            Object found = LoadFile(path);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
            return found != null && t.IsInstanceOfType(found) ? found : null;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            var r = new ResourceRequest { m_Asset = Load(path), m_Frame = Time.frameCount };
            Core.ops.Add(r);
            return r;
        }

        static Object LoadFile(string path)
        {
            if (s_Cache.TryGetValue("file:" + path, out var o)) return o;
            string b = Path.Combine(Root, path);
            if (File.Exists(b + ".prefab"))
                o = LineSyntax.LoadPrefab(Path.GetFileName(path), File.ReadAllLines(b + ".prefab"));
            else
                foreach (var ext in s_TextExt)
                    if (File.Exists(b + ext)) { o = new TextAsset(File.ReadAllBytes(b + ext)) { name = Path.GetFileName(path) }; break; }
            if (o != null) s_Cache["file:" + path] = o;
            return o;
        }

        static Object Placeholder(string path, Type t)
        {
            string key = t.Name + ":" + path;
            if (s_Cache.TryGetValue(key, out var o)) return o;
            if (t == typeof(Sprite)) o = new Sprite();
            else if (t == typeof(AudioClip)) o = new AudioClip();
            else o = new Texture();
            o.name = path;
            return s_Cache[key] = o;
        }
    }
}
