// Stand-in for the Unity engine: meshes, sprites, text, sound and movies as plain data; nothing is drawn or heard.
namespace UnityEngine {

	/// <summary>
	/// Its getters hand out copies, so a change shows only once it is assigned back.
	/// </summary>
	public class Mesh : Object {
		Vector3[] verticesData = new Vector3[0];
		Vector2[] uvData = new Vector2[0];
		int[] trianglesData = new int[0];

		public Vector3[] vertices {
			get { return (Vector3[])verticesData.Clone(); }
			set { verticesData = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv {
			get { return (Vector2[])uvData.Clone(); }
			set { uvData = (Vector2[])value.Clone(); }
		}

		public int[] triangles {
			get { return (int[])trianglesData.Clone(); }
			set { trianglesData = (int[])value.Clone(); }
		}
	}

	public class Material : Object {
	}

	public class Sprite : Object {
		public Bounds bounds;
		public Vector4 border;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	public class MovieTexture : Texture {
		public AudioClip audioClip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public bool flipX;
		public string sortingLayerName = "Default";
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.UI {

	public class RawImage : Component {
		public Texture texture;
	}
}
