// Stand-in for the Unity engine's value types and scene components: Vector2, Vector3, Color,
// Mathf, the camera and raycast (the camera looks straight down on the board plane y = 0),
// Collider, Collision, Rigidbody, Renderer, Material, AudioSource and AudioClip. Nothing is
// simulated or drawn; components hold the values that scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static float PingPong(float t, float length)
		{
			float r = t % (length * 2);
			return length - Math.Abs(r - length);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// Meets the board plane y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (direction.y == 0 || origin.y / direction.y > 0)
				return false;
			hit.point = origin + direction * (-origin.y / direction.y);
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

		// Looking straight down: the screen point (x, y) lies over the board point (x, 0, y).
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, 10, position.y), new Vector3(0, -1, 0));
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collision
	{
		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		// A unit mass takes the force as a change of velocity.
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force;
		}
	}

	public class Material
	{
		public Color color { get; set; }
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}

	public class Renderer : Component
	{
		private Material instance;

		public Material sharedMaterial { get; set; } = new Material();

		// The first access gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (instance == null)
					instance = new Material { color = sharedMaterial.color };
				return instance;
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			lastOneShot = oneShot;
		}
	}
}
