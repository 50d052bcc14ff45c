// Stand-in for the game engine's components and assets that the scripts read and write: UI
// (UnityEngine.UI, CanvasGroup), events (UnityEngine.Events, UnityEngine.EventSystems), and the
// renderer, audio, animation and physics side kept as plain values (nothing is drawn or played).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored and only the texture is kept, whereas Unity's sprite
        /// stores both and reports them through its rect and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
    /// <summary>
    /// Any name gives a new shader here, whereas Unity's Shader.Find returns null when no shader of
    /// that name exists.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(Shader shader) { name = shader?.name ?? ""; }
        public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
    }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();
        /// <summary>
        /// An index past the end grows the list with zero points here, whereas Unity's LineRenderer
        /// keeps positionCount fixed and rejects an index at or beyond it.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
    }
    public class TextMesh : Component { public string text = ""; public Color color = Color.white; }
    public class ParticleSystem : Component { }
    public class Rigidbody : Component { }
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
    }
    public class Light : Behaviour { public Texture cookie; }
    public class Projector : Behaviour { public Material material; }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>Screen pixels map to world units 1:100 around the screen centre, z units in front.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, since no clip runs, whereas in Unity it turns
        /// false on its own once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public enum AvatarIKGoal { LeftHand, RightHand }
    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no state machine consumes it, unlike
        /// Unity, where the transition that uses a trigger clears it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => parameters["IKPositionWeight" + goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => parameters["IKRotationWeight" + goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => parameters["IKPosition" + goal] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => parameters["IKRotation" + goal] = rotation;
        public void SetLookAtWeight(float weight) => parameters["LookAtWeight"] = weight;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        internal static (int width, int height)? pending;
        /// <summary>As the engine's, the new size takes effect when the frame ends.</summary>
        public static void SetResolution(int width, int height, bool fullscreen) => pending = (width, height);
        internal static void EndFrame() { if (pending is (int w, int h)) (width, height, pending) = (w, h, null); }
    }
    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in device";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
    public enum FullScreenMovieControlMode { CancelOnInput }
    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path);
            return true;
        }
    }
    public class Event { }
    public class WWW { public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s); }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogDensity;
    }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        public List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        public List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Slider : Selectable
    {
        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }
    public class ScrollRect : Behaviour
    {
        public bool horizontal = true;
        public float horizontalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
    }
    public struct RaycastResult { public GameObject gameObject; }

    public class EventSystem : Behaviour
    {
        static EventSystem instance;
        /// <summary>
        /// When no event system exists, this stub makes one on a new GameObject, whereas Unity's
        /// EventSystem.current is then null.
        /// </summary>
        public static EventSystem current => instance ? instance : instance = new GameObject("EventSystem").AddComponent<EventSystem>();
        /// <summary>No UI is drawn, so a pointer never hits any.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }

    public enum EventTriggerType { PointerClick, Drag, EndDrag }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        /// <summary>
        /// Only OnDrag and OnEndDrag dispatch entries, so a PointerClick entry never fires here,
        /// whereas Unity's EventTrigger also calls it from OnPointerClick.
        /// </summary>
        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray()) if (entry.eventID == id) entry.callback.Invoke(eventData);
        }
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
    }
}

namespace UnityEngine.Animations
{
    [Flags] public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
