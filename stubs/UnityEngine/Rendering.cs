// Stand-in for the Unity engine: textures, materials, renderers, lights, TextMesh, Animator and Gizmos (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		protected Texture() { }

		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { color = Color.white; }

		public Material(Material source) {
			name = source.name;
			color = source.color;
			foreach (KeyValuePair<string, Texture> pair in source.textures) textures[pair.Key] = pair.Value;
		}

		public Color color { get; set; }

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) {
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}
	}

	public class Renderer : Component {
		[SerializeField] private bool isEnabled = true;
		[SerializeField] private Material[] slots;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		private void EnsureMaterial() {
			if (slots == null || slots.Length == 0) slots = new Material[] { new Material { name = name } };
		}

		public Material material {
			get { EnsureMaterial(); return slots[0]; }
			set { EnsureMaterial(); slots[0] = value; }
		}

		public Material sharedMaterial {
			get { return material; }
			set { material = value; }
		}

		public Material[] materials {
			get { EnsureMaterial(); return (Material[])slots.Clone(); }
			set { slots = value == null ? null : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour {
		[SerializeField] private float lightIntensity = 1f;
		[SerializeField] private Color lightColor = Color.white;
		[SerializeField] private float lightRange = 10f;

		public float intensity { get { return lightIntensity; } set { lightIntensity = value; } }
		public Color color { get { return lightColor; } set { lightColor = value; } }
		public float range { get { return lightRange; } set { lightRange = value; } }
	}

	public static class RenderSettings {
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }

		internal static void ResetDefaults() {
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			fog = false;
			fogColor = Color.gray;
		}

		static RenderSettings() { ResetDefaults(); }
	}

	public class TextMesh : Component {
		[SerializeField] private string meshText = string.Empty;
		[SerializeField] private bool meshRichText = true;
		[SerializeField] private Color meshColor = Color.white;
		[SerializeField] private int meshFontSize;
		[SerializeField] private float meshCharacterSize = 1f;

		public string text { get { return meshText; } set { meshText = value; } }
		public bool richText { get { return meshRichText; } set { meshRichText = value; } }
		public Color color { get { return meshColor; } set { meshColor = value; } }
		public int fontSize { get { return meshFontSize; } set { meshFontSize = value; } }
		public float characterSize { get { return meshCharacterSize; } set { meshCharacterSize = value; } }
	}

	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string>();
		public readonly List<string> resetTriggers = new List<string>();
		public readonly List<string> played = new List<string>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { resetTriggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void Play(string stateName) { played.Add(stateName); }
	}

	public struct GizmoShape {
		public string kind;
		public Vector3 a;
		public Vector3 b;
		public float radius;
		public Color color;
	}

	public static class Gizmos {
		public static Color color { get; set; } = Color.white;
		public static readonly List<GizmoShape> drawn = new List<GizmoShape>();

		private static void Record(string kind, Vector3 a, Vector3 b, float radius) {
			drawn.Add(new GizmoShape { kind = kind, a = a, b = b, radius = radius, color = color });
		}

		public static void DrawCube(Vector3 center, Vector3 size) { Record("Cube", center, size, 0f); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Record("WireCube", center, size, 0f); }
		public static void DrawLine(Vector3 from, Vector3 to) { Record("Line", from, to, 0f); }
		public static void DrawSphere(Vector3 center, float radius) { Record("Sphere", center, Vector3.zero, radius); }
	}
}
