// Stand-in for the Unity engine's assets: Resources read from dataPath/Resources, textures (PNG read
// and written through StbImageSharp and StbImageWriteSharp), and WWW over http and file://.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture2D : Texture
	{
		byte[] pixels;
		readonly int channels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			channels = format == TextureFormat.RGB24 ? 3 : 4;
			pixels = new byte[width * height * channels];
		}

		internal static Texture2D FromPNG(byte[] png, string name)
		{
			ImageResult image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			return new Texture2D(image.Width, image.Height, TextureFormat.RGBA32, false) { pixels = image.Data, name = name };
		}

		// No renderer here: the screen is cleared to opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < source.height; y++)
				for (int x = 0; x < source.width; x++)
				{
					int at = ((destY + y) * width + destX + x) * channels;
					Array.Clear(pixels, at, 3);
					if (channels == 4)
						pixels[at + 3] = 255;
				}
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, channels == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// A .txt is a TextAsset, a .png a Texture2D, a .prefab a new object out of the scene holding the asked component.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path), name = Path.GetFileName(path);
			Object asset = null;
			if (File.Exists(file + ".txt"))
				asset = new TextAsset { text = File.ReadAllText(file + ".txt"), name = name };
			else if (File.Exists(file + ".png"))
				asset = Texture2D.FromPNG(File.ReadAllBytes(file + ".png"), name);
			else if (File.Exists(file + ".prefab"))
			{
				var prefab = new GameObject(name, false);
				asset = typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.AddComponent(systemTypeInstance) : prefab;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class WWW
	{
		readonly Task fetch;

		// http and https through HttpClient, so the system proxy setting applies; file:// from the disk.
		public WWW(string url)
		{
			if (url.StartsWith("file://"))
				try
				{
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
				}
				catch (IOException e)
				{
					error = e.Message;
				}
			else
				fetch = Fetch(url);
		}

		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public bool isDone
		{
			get { return fetch == null || fetch.IsCompleted; }
		}

		public Texture2D texture
		{
			get { return bytes == null ? null : Texture2D.FromPNG(bytes, ""); }
		}

		async Task Fetch(string url)
		{
			try
			{
				using (var client = new HttpClient())
				{
					HttpResponseMessage response = await client.GetAsync(url);
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
