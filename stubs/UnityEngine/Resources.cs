// Stand-in for UnityEngine.Resources and the asset types: text files under Resources/, assets the host registered,
// blank placeholders for art.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".json", ".txt", ".csv", ".bytes" };
		static readonly string[] artExtensions = { ".png", ".jpg", ".psd", ".tga", ".wav", ".mp3", ".ogg", ".mat" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object asset = EngineHost.Asset(path);
			if (asset != null) return type.IsInstanceOfType(asset) ? asset : null;
			string name = Path.GetFileName(path);
			string found = textExtensions.Select(e => Path.Combine(EngineHost.ResourcesPath, path + e)).FirstOrDefault(File.Exists);
			if (found != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(found)) { name = name };
			// A texture, sprite, audio clip or material is made here even when no file exists at
			// the path, unlike Unity, which returns null for a missing asset.
			if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material))
				return Placeholder(type, name);
			string art = artExtensions.Select(e => Path.Combine(EngineHost.ResourcesPath, path + e)).FirstOrDefault(File.Exists);
			if (art != null) return Placeholder(Path.GetExtension(art) == ".mat" ? typeof(Material) : artExtensions.Skip(4).Contains(Path.GetExtension(art)) ? typeof(AudioClip) : typeof(Texture2D), name);
			return null;
		}

		static Object Placeholder(Type type, string name)
		{
			Object o = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}
