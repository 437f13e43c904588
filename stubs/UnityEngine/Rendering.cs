// Stand-in for the Unity engine: textures, materials, renderers, lights, TextMesh, Animator and Gizmos (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		/// <summary>
		/// Only _MainTex is kept in this stub, and any other name is ignored. Unity stores a
		/// texture under any property name.
		/// </summary>
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
	}

	// One material, made on first use.
	public class Renderer : Component {
		Material shared;

		public Material material {
			get { return shared ?? (shared = new Material { name = name }); }
			set { shared = value; }
		}

		public Material[] materials { get { return new Material[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Light : Component {
		public float intensity { get; set; } = 1f;
	}

	public class TextMesh : Component {
		public string text { get; set; } = string.Empty;
		public bool richText { get; set; } = true;
		public Color color { get; set; } = Color.white;
	}

	// Records the triggers set; no animation is played.
	public class Animator : Component {
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public struct GizmoShape {
		public string kind;
		public Vector3 a;
		public Vector3 b;
		public Color color;
	}

	// Records what is drawn.
	public static class Gizmos {
		public static Color color { get; set; } = Color.white;
		public static readonly List<GizmoShape> drawn = new List<GizmoShape>();

		public static void DrawCube(Vector3 center, Vector3 size) { drawn.Add(new GizmoShape { kind = "Cube", a = center, b = size, color = color }); }
		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add(new GizmoShape { kind = "Line", a = from, b = to, color = color }); }
	}
}
