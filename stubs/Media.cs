// Stand-in for Unity's cameras, rendering, GUI and audio (namespace UnityEngine). Nothing is
// drawn: drawing calls keep their values. What a person would hear is printed, a line a sound.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

	public class Camera : Behaviour {
		/// <summary>
		/// The enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.scene) {
					Camera camera = go.camera;
					if (go.tag == "MainCamera" && camera != null && camera.enabled && go.activeInHierarchy) {
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Plainly from the camera's position plus the screen point, along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) {
			floats[propertyName] = value;
		}
	}

	public class Renderer : Component {
		private bool ownMaterial;
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		/// <summary>
		/// This renderer's own copy of its material, made on first use.
		/// </summary>
		public Material material {
			get {
				if (!ownMaterial) {
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}

		internal override Object Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.ownMaterial = false;
			return copy;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public static class GUI {
		public static void Box(Rect position, string text) {
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// A silent clip with a name and a length in seconds.
	/// </summary>
	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	/// <summary>
	/// Playing prints the clip's name and the volume heard, the listener's volume included.
	/// </summary>
	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			PlayClipAtPoint(clip, transform.position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0}, volume {1:0.00}", clip.name, volume * AudioListener.volume));
		}
	}
}
