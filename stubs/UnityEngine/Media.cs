// Stand-in for the Unity engine: renderers, animators, particles and audio keep what they are given and draw nothing; a played clip is written to the console. Resources loads the text files beside the program, the registered prefabs and blank clips.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		private bool _enabled = true;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		/// <summary>
		/// A box of lossyScale size centred on the position, not the mesh's world bounds as in
		/// Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public partial class MeshRenderer : Renderer { }

	public partial struct AnimatorStateInfo
	{
		internal string _name;
		public bool IsName(string name) { return _name == name; }
	}

	public partial class Animator : Behaviour
	{
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		private readonly HashSet<string> _triggers = new HashSet<string>();
		private string _state = string.Empty;

		public float speed { get; set; }

		public Animator() { speed = 1f; }

		public void SetTrigger(string name) { _triggers.Add(name); }
		public bool IsTriggerSet(string name) { return _triggers.Contains(name); }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public bool GetBool(string name) { object v; return _parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { _parameters[name] = value; }
		public void Play(string stateName) { _state = stateName; }
		/// <summary>
		/// Switches state at once and ignores transitionDuration, where Unity blends between states
		/// over that time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { _state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info._name = _state;
			return info;
		}
	}

	public partial class Animation : Behaviour { }

	public partial class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool enableEmission { get; set; }

		public ParticleSystem() { enableEmission = true; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public partial class AudioClip : Object
	{
		public float length { get; }
	}

	public partial class AudioSource : Behaviour
	{
		private float _startedAt = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }

		public AudioSource()
		{
			volume = 1f;
			pitch = 1f;
		}

		public bool isPlaying
		{
			get { return _startedAt >= 0f && clip != null && Time.time < _startedAt + clip.length; }
		}

		public void Play()
		{
			if (clip == null) return;
			_startedAt = Time.time;
			Debug.Log("Sound: " + clip.name);
		}

		public void Stop() { _startedAt = -1f; }
	}

	public partial class TextAsset : Object
	{
		private readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public partial class Resources
	{
		private static readonly string[] TextExtensions = { ".json", ".txt" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in TextExtensions)
				{
					string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ext);
					if (System.IO.File.Exists(file))
					{
						TextAsset asset = new TextAsset(System.IO.File.ReadAllText(file));
						asset.name = System.IO.Path.GetFileName(path);
						return asset;
					}
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Engine.LoadPrefab(path);
				if (prefab != null) return prefab;
			}
			if (systemTypeInstance == typeof(AudioClip))
			{
				// Any path gives a new blank clip named after it, where Unity's Resources.Load
				// gives null when no clip exists there.
				AudioClip placeholder = new AudioClip();
				placeholder.name = path;
				return placeholder;
			}
			return null;
		}
	}
}
