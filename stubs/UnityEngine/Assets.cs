// Stand-in for Unity's assets (Texture2D, Material, Shader, AudioClip, TextAsset, Mesh, AssetBundle) and Resources.
// There is no art in the project: a loaded asset is a blank placeholder of the asked type; a text asset is read from
// the resources folder beside the data folder where its file is there. Texture2D keeps its pixels
// (row 0 at the bottom, as in Unity); PNG/JPEG coding is handed to the StbImageSharp packages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[width * height];
        }
        /// <summary>Out-of-range coordinates wrap (a new texture's wrap mode is Repeat).</summary>
        public Color GetPixel(int x, int y) { return pixels[((y % height) + height) % height * width + ((x % width) + width) % width]; }
        /// <summary>Bilinear sample at normalized coordinates (u, v), texel centres at half steps.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
            return Color.Lerp(bottom, top, y - y0);
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public bool Resize(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; return true; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>Decodes PNG or JPEG bytes into the texture; keeps the texture as it was when the bytes are no image it can read.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            var colors = new Color[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    colors[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            format = TextureFormat.ARGB32;
            Replace(image.Width, image.Height, colors);
            return true;
        }
        public byte[] EncodeToPNG()
        {
            var rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    rgba[i] = c.r; rgba[i + 1] = c.g; rgba[i + 2] = c.b; rgba[i + 3] = c.a;
                }
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
        internal void Replace(int width, int height, Color[] colors) { this.width = width; this.height = height; pixels = colors; }
        internal override Object CloneBlank() { var t = (Texture2D)base.CloneBlank(); t.pixels = (Color[])pixels.Clone(); return t; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader { get; set; }
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
        public Material(string contents) { }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
        public void SetVector(string propertyName, Vector4 value) { properties[propertyName] = value; }
        internal override Object CloneBlank() { var m = new Material(this); m.mainTextureOffset = mainTextureOffset; m.mainTextureScale = mainTextureScale; foreach (var p in properties) m.properties[p.Key] = p.Value; return m; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int frequency { get; set; } = 44100;
    }

    public class TextAsset : Object
    {
        public string text { get; set; } = "";
        public byte[] bytes { get; set; } = new byte[0];
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; }
    }

    /// <summary>Gives a blank placeholder of the asked type for any path (the project holds no art); a text asset from its file.</summary>
    public static class Resources
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Object Load(string path) { return Load(path, Placeholder.AskedType(new StackFrame(1), MethodBase.GetCurrentMethod())); }
        public static Object Load(string path, Type systemTypeInstance) { return systemTypeInstance == typeof(TextAsset) ? Placeholder.Text(path) : Placeholder.Make(systemTypeInstance, path); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Placeholder.Make(typeof(GameObject), name); } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Object Load(string name) { return Placeholder.Make(Placeholder.AskedType(new StackFrame(1), MethodBase.GetCurrentMethod()), name); }
        public Object Load(string name, Type type) { return Placeholder.Make(type, name); }
        public bool Contains(string name) { return true; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    static class Placeholder
    {
        /// <summary>The resources folder beside the data folder (&lt;root&gt;/Resources for &lt;root&gt;/Data): a text asset
        /// of a path is the file of that path there, with any extension; blank where there is none.</summary>
        internal static TextAsset Text(string path)
        {
            var asset = new TextAsset { name = Path.GetFileName(path ?? "") };
            string file = Path.Combine(Path.GetDirectoryName(Application.dataPath), "Resources", path ?? "");
            string dir = Path.GetDirectoryName(file);
            if (!File.Exists(file)) file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file != null)
            {
                asset.bytes = File.ReadAllBytes(file);
                asset.text = File.ReadAllText(file);
            }
            return asset;
        }

        /// <summary>An untyped load is asked for the type that its caller casts the result to (`as T` or `(T)`), read
        /// from the caller's instruction after the call; a GameObject (a prefab) where there is no cast.</summary>
        internal static Type AskedType(StackFrame caller, MethodBase callee)
        {
            try
            {
                MethodBase m = caller.GetMethod();
                byte[] il = m.GetMethodBody().GetILAsByteArray();
                for (int i = Math.Max(caller.GetILOffset(), 0); i + 10 <= il.Length && i < caller.GetILOffset() + 64; i++)
                {
                    if ((il[i] != 0x28 && il[i] != 0x6F) || m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) != callee) continue;
                    if (il[i + 5] != 0x74 && il[i + 5] != 0x75) break;
                    Type t = m.Module.ResolveType(BitConverter.ToInt32(il, i + 6));
                    if (typeof(Object).IsAssignableFrom(t)) return t;
                    break;
                }
            }
            catch (Exception) { }
            return typeof(GameObject);
        }

        /// <summary>A prefab placeholder is an inactive object kept out of the scene until instantiated.</summary>
        internal static Object Make(Type type, string path)
        {
            string name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                var go = new GameObject(name) { keepOnLoad = true, isAsset = true };
                Engine.objects.Remove(go);
                return go;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = name };
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = (GameObject)Make(typeof(GameObject), path);
                return go.GetComponent(type) ?? Engine.Attach(go, Engine.Create(type), true);
            }
            if (type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
