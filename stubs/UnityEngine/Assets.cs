// Stand-in for Unity's asset types: blank placeholders for art and sound, and ScriptableObject data assets.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] encoded = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		internal static Texture2D FromBytes(byte[] bytes) { return new Texture2D(2, 2) { encoded = bytes }; }
		/// <summary>
		/// The bytes are only kept: width and height stay as they were, while Unity resizes the
		/// texture to the decoded image.
		/// </summary>
		public bool LoadImage(byte[] data) { encoded = data; return true; }
		public byte[] EncodeToPNG() { return encoded; }
	}

	public enum TextureFormat { RGBA32 = 4 }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
