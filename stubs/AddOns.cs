// Stand-ins for the engine add-ons the scripts use: DG.Tweening (DOTween), the TweenPosition /
// TweenScale / TweenRotation / TweenAlpha components, EZCameraShake.CameraShaker,
// CrossPlatformInputManager, GameAnalytics and UnityEngine.Analytics. Tweens run over the
// stand-in engine's frames; analytics only log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal int loops = 1;
        internal LoopType loopType;
        public void Kill() => DOTween.active.Remove(this);
        /// <summary>Moves the tween on by dt; returns the time left over once it has completed, else -1.</summary>
        internal abstract float Advance(float dt);
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 to;
        readonly float duration;
        readonly UnityEngine.Object target;
        Vector3 from;
        float elapsed;
        bool started;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.to = to; this.duration = duration;
        }

        internal override float Advance(float dt)
        {
            if (!target) return 0f;
            if (!started) { started = true; from = getter(); }
            elapsed += dt;
            float total = loops < 0 ? float.PositiveInfinity : duration * loops;
            if (duration <= 0f || elapsed >= total)
            {
                bool backAtStart = loopType == LoopType.Yoyo && loops % 2 == 0;
                setter(backAtStart ? from : to);
                return duration <= 0f ? dt : elapsed - total;
            }
            int loop = (int)(elapsed / duration);
            float t = (elapsed - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            setter(Vector3.Lerp(from, to, t));
            return -1f;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<object> items = new List<object>();
        int next;

        public Sequence Append(Tween t) { DOTween.active.Remove(t); items.Add(t); return this; }
        public Sequence AppendCallback(TweenCallback callback) { items.Add(callback); return this; }

        /// <summary>
        /// Loops set on a Sequence are ignored here and it plays its items once, whereas DOTween
        /// repeats a sequence given SetLoops.
        /// </summary>
        internal override float Advance(float dt)
        {
            while (next < items.Count)
            {
                if (items[next] is TweenCallback callback) { next++; callback(); continue; }
                float left = ((Tween)items[next]).Advance(dt);
                if (left < 0f) return -1f;
                dt = left;
                next++;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTween()
        {
            Engine.Resetting += () => active.Clear();
            Engine.FrameUpdate += dt =>
            {
                foreach (Tween t in active.ToList()) if (t.Advance(dt) >= 0f) active.Remove(t);
            };
        }
        internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }
        public static Sequence Sequence() => Add(new Sequence());
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        /// <summary>
        /// The ease is ignored, so every tween here moves linearly; DOTween applies the chosen ease
        /// and defaults to OutQuad.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
    }

    /// <summary>An animation set up on an object: restarting it by id scales the object up from zero.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "1";
        public float duration = 0.3f;
        public Vector3 endValue = Vector3.one;

        /// <summary>
        /// Here every animation scales its object from zero to endValue; the real component replays
        /// whatever tween it was set up with.
        /// </summary>
        public void DORestartById(string id)
        {
            foreach (DOTweenAnimation animation in FindObjectsOfType<DOTweenAnimation>())
            {
                if (animation.id != id) continue;
                animation.transform.localScale = Vector3.zero;
                animation.transform.DOScale(animation.endValue, animation.duration);
            }
        }
    }
}

/// <summary>Moves a value between from and to over duration while enabled.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float factor;
    int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }

    void Update()
    {
        factor += direction * Time.deltaTime / Mathf.Max(duration, 1e-4f);
        // Plays once only: on passing either end it clamps and disables itself, where NGUI's
        // tweener can also loop or ping-pong.
        if (factor > 1f || factor < 0f) { factor = Mathf.Clamp01(factor); enabled = false; }
        Apply(factor);
    }

    protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
}
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Apply(float f)
    {
        Graphic graphic = GetComponent<Graphic>();
        if (graphic == null) return;
        Color c = graphic.color;
        c.a = Mathf.Lerp(from, to, f);
        graphic.color = c;
    }
}

namespace EZCameraShake
{
    /// <summary>Shakes its object's transform around its rest position; each shake fades in, then out.</summary>
    public class CameraShaker : MonoBehaviour
    {
        class Shake { public float magnitude, roughness, fadeIn, fadeOut, age; }
        static readonly Dictionary<string, CameraShaker> instances = new Dictionary<string, CameraShaker>();
        readonly List<Shake> shakes = new List<Shake>();
        Vector3 restPosition;
        float tick;

        void Awake()
        {
            instances[gameObject.name] = this;
            restPosition = transform.localPosition;
        }
        void OnDestroy() { if (instances.TryGetValue(gameObject.name, out CameraShaker c) && c == this) instances.Remove(gameObject.name); }

        public static CameraShaker GetInstance(string name) => instances.TryGetValue(name, out CameraShaker c) && c ? c : null;

        /// <summary>
        /// Returns nothing here, unlike EZCameraShake, which returns the shake instance; the offset
        /// touches only x and y of the position, while the library also rotates by default.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (Shake s in shakes.ToList())
            {
                s.age += Time.deltaTime;
                float envelope = s.age < s.fadeIn ? s.age / s.fadeIn : 1f - (s.age - s.fadeIn) / Mathf.Max(s.fadeOut, 1e-4f);
                if (envelope <= 0f) { shakes.Remove(s); continue; }
                tick += Time.deltaTime * s.roughness;
                offset += new Vector3(Mathf.Sin(tick * 7.1f), Mathf.Sin(tick * 9.3f + 1f), 0f) * (s.magnitude * 0.1f * envelope);
            }
            transform.localPosition = restPosition + offset;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        /// <summary>
        /// Reads only the engine's Input axes; the real manager also serves virtual axes driven by
        /// on-screen controls.
        /// </summary>
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("GameAnalytics.Initialize");
        public static void NewDesignEvent(string eventName) => Debug.Log("GameAnalytics design event: " + eventName);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void Transaction(string productId, decimal amount, string currency) =>
            Debug.Log("Analytics transaction: " + productId + " " + amount + " " + currency);
    }
}
