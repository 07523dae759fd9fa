// Stand-in for the Unity engine's assets, camera, sound, saved settings and Application.
// Sprites and textures are blank placeholders; sound is a device, so nothing is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		Color[] pixels;
		int width;

		public Texture2D(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public Sprite(int width, int height)
		{
			texture = new Texture2D(width, height);
			rect = new Rect(0, 0, width, height);
		}
	}

	/// <summary>
	/// An orthographic camera: orthographicSize is half the view's height in world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;
		public int pixelWidth = 1080, pixelHeight = 1920;

		public Camera()
		{
			main = this;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2 / pixelHeight;
			Vector3 fromCentre = new Vector3(position.x - pixelWidth / 2f, position.y - pixelHeight / 2f, 0) * unitsPerPixel;
			return transform.position + fromCentre + new Vector3(0, 0, position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	/// <summary>
	/// Kept in memory for the run of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		/// <summary>
		/// There is no browser here: the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}
}
