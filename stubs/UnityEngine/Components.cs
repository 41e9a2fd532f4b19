// Stand-in for Unity's built-in components, UI, scene manager and the least 2D physics that lets a level run:
// state without an engine behind it (no rendering, no sound, no animation playback), only the members that the
// game's scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public static Camera main
		{
			get {
				return Engine.objects.Where(g => !g.prefab && g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Color color = Color.white;
		/// <summary>
		/// True only after SetVector set that name; Unity answers from the shader's properties.
		/// </summary>
		public bool HasProperty(string property) { return vectors.ContainsKey(property); }
		public void SetVector(string property, Vector4 value) { vectors[property] = value; }
	}

	public class Sprite : Object
	{
		public Rect textureRect;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material sharedMaterial = new Material();
		/// <summary>
		/// Returns the shared material, so changes reach every renderer using it; Unity copies it
		/// per renderer on first access.
		/// </summary>
		public Material material { get { return sharedMaterial; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public class MainModule { public float duration = 1f; }
		public MainModule main = new MainModule();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets a flag, which stays true until Stop; Unity clears isPlaying once a non-looping
		/// system ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Keeps the parameters set; a trigger reads as a bool that is true once set, as in Unity.
	public class Animator : Behaviour
	{
		private Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>
		/// Nothing clears a trigger here; Unity resets it when a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
		internal override Component CloneComponent()
		{
			var copy = (Animator)base.CloneComponent();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool playOnAwake = true;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Plays nothing and isPlaying holds until Stop, whereas Unity clears it when a non-looping
		/// clip ends; playOnAwake starts nothing here.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool simulated = true;
		/// <summary>
		/// Takes mass as one; Unity divides the force by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.step; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		public Rigidbody2D attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body) return body;
				}
				return null;
			}
		}

		/// <summary>
		/// Edges ignore the transform's scale and rotation, which Unity applies to collider bounds.
		/// </summary>
		internal float Left { get { return transform.position.x + offset.x - size.x / 2; } }
		internal float Right { get { return transform.position.x + offset.x + size.x / 2; } }
		internal float Bottom { get { return transform.position.y + offset.y - size.y / 2; } }
		internal float Top { get { return transform.position.y + offset.y + size.y / 2; } }

		internal bool Overlaps(Collider2D o, float margin)
		{
			return Left < o.Right + margin && o.Left < Right + margin && Bottom < o.Top + margin && o.Bottom < Top + margin;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		private static List<Collider2D> Colliders()
		{
			return Engine.objects.Where(g => !g.prefab && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			// Tests the box grown by the radius, so points off its corners hit where Unity's
			// circle test misses.
			return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
				&& point.x > c.Left - radius && point.x < c.Right + radius && point.y > c.Bottom - radius && point.y < c.Top + radius);
		}

		// Integrates the bodies, lands them on solid colliders below (with friction), then sends the enter and exit messages.
		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			List<Collider2D> solids = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
			foreach (Rigidbody2D body in Engine.objects.Where(g => !g.prefab && g.activeInHierarchy)
				.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b && b.simulated).ToList()) {
				body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				List<Collider2D> own = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
				var bottoms = own.Select(c => c.Bottom).ToList();
				body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
				if (body.velocity.y > 0) continue;
				for (int i = 0; i < own.Count; i++) {
					Collider2D c = own[i];
					// Only a static solid below a body that isn't rising stops it; unlike Unity,
					// bodies pass through walls, ceilings and each other.
					Collider2D ground = solids.FirstOrDefault(s => c.Left < s.Right && s.Left < c.Right && bottoms[i] >= s.Top - 0.05f && c.Bottom < s.Top);
					if (ground != null) {
						body.transform.position = body.transform.position + new Vector3(0, ground.Top - c.Bottom, 0);
						// Friction of Unity's default material (0.4) slows a body that rests on the ground.
						float friction = 0.4f * System.Math.Abs(gravity.y) * body.gravityScale * dt;
						body.velocity = new Vector2(Mathf.MoveTowards(body.velocity.x, 0, friction), 0);
						break;
					}
				}
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			List<Rigidbody2D> attached = colliders.Select(c => c.attachedRigidbody).ToList();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = attached[i], rb = attached[j];
					if ((ra == null && rb == null) || ra == rb) continue;
					if (a.Overlaps(b, a.isTrigger || b.isTrigger ? 0f : 0.02f)) now.Add((a, b));
				}
			}
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Send(pair, "Enter");
			foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList()) Send(pair, "Exit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		private static void Send((Collider2D, Collider2D) pair, string phase)
		{
			Collider2D a = pair.Item1, b = pair.Item2;
			bool trigger = a.isTrigger || b.isTrigger;
			if (a && b) {
				a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? (object)b : new Collision2D { collider = b });
				b.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? (object)a : new Collision2D { collider = a });
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		/// <summary>
		/// Does nothing; Unity blends the mixer toward this snapshot.
		/// </summary>
		public void TransitionTo(float timeToReach) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	// Loads at the end of the frame: the old scene is destroyed and the registered builder runs.
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Engine.pendingScene = sceneBuildIndex; }
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.pendingScene = Engine.scenes.FindIndex(s => s.Key == sceneName);
			if (Engine.pendingScene < 0) throw new System.ArgumentException("Scene not in the build: " + sceneName);
		}
		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? "" : Engine.scenes[Engine.activeScene].Key };
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
	}

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }

		// A copy whose listeners on objects of an instantiated hierarchy call the copies, as Unity's persistent calls do.
		internal UnityEvent Remapped(Dictionary<Object, Object> map)
		{
			var copy = new UnityEvent();
			foreach (UnityAction call in listeners) {
				copy.AddListener(call.Target is Object o && map.TryGetValue(o, out Object target)
					? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
			}
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		private float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
		/// <summary>
		/// Leaves the size unchanged; Unity sizes the rect to the sprite.
		/// </summary>
		public void SetNativeSize() { }
	}

	// A click runs the listeners that the scene wires to it, as Unity's persistent onClick calls do.
	public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable) onClick.Invoke(); }
	}

	// Turning a toggle on turns the others of its group off; each change raises onValueChanged. A tap flips it, and
	// turns it on in a group, which lets none switch off.
	public class Toggle : MonoBehaviour, EventSystems.IPointerClickHandler
	{
		private bool on;
		private ToggleGroup toggleGroup;
		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		/// <summary>
		/// Never leaves a previous group, as Unity's setter does, and a null group throws here.
		/// </summary>
		public ToggleGroup group { set { toggleGroup = value; value.toggles.Add(this); } }

		public bool isOn
		{
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (on && toggleGroup) foreach (Toggle other in toggleGroup.toggles) if (other != this) other.isOn = false;
				onValueChanged.Invoke(on);
			}
		}

		public void OnPointerClick(EventSystems.PointerEventData eventData) { isOn = toggleGroup ? true : !isOn; }
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	// The grey screen on death: only its enabled state.
	public class Grayscale : UnityEngine.MonoBehaviour { }
}
