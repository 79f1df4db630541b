// Stand-in for Unity's rendering, sound, resources and 2D physics: these keep state only
// (sprite, colour, text, enabled, mute...), and Physics2D.OverlapArea tests collider positions.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture2D : Object
	{
		byte[] png = new byte[0];
		public byte[] EncodeToPNG() { return png; }
		public bool LoadImage(byte[] data) { png = data; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public static class Resources
	{
		/// <summary>Loads Resources/&lt;path&gt;.png from the folder Engine.ResourcesPath; null when missing.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Engine.ResourcesPath, path + ".png");
			if (systemTypeInstance != typeof(Texture2D) || !File.Exists(file)) return null;
			Texture2D texture = new Texture2D { name = Path.GetFileName(path) };
			texture.LoadImage(File.ReadAllBytes(file));
			return texture;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public class Collider2D : Behaviour { }

	public static class Physics2D
	{
		/// <summary>The first enabled collider on an active object whose (x, y) lies in the rectangle
		/// a-b, whose z lies within the depths and whose layer is in the mask.</summary>
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask, float minDepth, float maxDepth)
		{
			return Engine.FindComponents(typeof(Collider2D)).Cast<Collider2D>().FirstOrDefault(c =>
			{
				Vector3 p = c.transform.position;
				return c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
					&& p.x >= Math.Min(pointA.x, pointB.x) && p.x <= Math.Max(pointA.x, pointB.x)
					&& p.y >= Math.Min(pointA.y, pointB.y) && p.y <= Math.Max(pointA.y, pointB.y)
					&& p.z >= minDepth && p.z <= maxDepth;
			});
		}
	}
}
