// Stand-in for Unity's meshes, textures, navigation, audio, player prefs and Android bridge: only
// the members that the project calls. Audio and the Android activity only write a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		public Matrix4x4[] bindposes;
		public BoneWeight[] boneWeights;

		/// <summary>
		/// subMeshCount is always 1 here, and GetTriangles ignores its index and returns every
		/// triangle. In Unity, each submesh keeps its own triangles.
		/// </summary>
		public int subMeshCount { get { return 1; } }

		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public struct BoneWeight
	{
		public float weight0, weight1, weight2, weight3;
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public class Texture2D : Object
	{
		public int width, height;
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		private Color Texel(int x, int y)
		{
			return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		}

		/// <summary>Blends the four texels around (u, v), with texel centres at half steps, clamped at the edges.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color c = new Color();
			float[] weights = { (1 - fx) * (1 - fy), fx * (1 - fy), (1 - fx) * fy, fx * fy };
			for (int i = 0; i < 4; i++)
			{
				Color t = Texel(x0 + i % 2, y0 + i / 2);
				c.r += t.r * weights[i];
				c.g += t.g * weights[i];
				c.b += t.b * weights[i];
				c.a += t.a * weights[i];
			}
			return c;
		}
	}

	public class NavMeshAgent : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("play " + clip.name + (loop ? " looping" : " once") + " at " + transform.position);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// This object is never destroyed here. Unity removes the one-shot object once the clip
			// has played.
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
		}
	}
}
