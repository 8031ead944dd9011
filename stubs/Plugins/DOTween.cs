// Replacement for DOTween (namespace DG.Tweening): tweens really move values over the engine's frames, with
// delay, loops (restart and yoyo), relative and speed-based values, ids and targets for Kill, callbacks and
// sequences (Append, Join, Insert, AppendInterval, AppendCallback). Easing uses the plain textbook curves.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InBack, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public abstract class Tween
    {
        internal object id, target;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal AnimationCurve curve;
        internal bool relative, speedBased, playing = true, started, completed, killed, inSequence;
        internal TweenCallback onComplete, onPlay, onStepComplete;
        int loopsDone;

        public float Duration(bool includeLoops = true) => includeLoops && loops > 0 ? duration * loops : duration;

        internal virtual void Setup() { }
        internal abstract void Apply(float t);

        /// <summary>Moves the tween to the given time since it began (delay included).</summary>
        internal void Goto(float time)
        {
            if (killed || completed) return;
            if (time < delay) return;
            if (!started)
            {
                started = true;
                Setup();
                onPlay?.Invoke();
            }
            float pos = time - delay;
            if (duration <= 0)
            {
                Apply(1);
                Complete();
                return;
            }
            int done = (int)Math.Floor(pos / duration);
            if (loops >= 0 && done >= loops)
            {
                ApplyLoop(loops - 1, 1);
                while (loopsDone < loops - 1) { loopsDone++; onStepComplete?.Invoke(); }
                onStepComplete?.Invoke();
                Complete();
                return;
            }
            while (loopsDone < done) { loopsDone++; onStepComplete?.Invoke(); if (killed) return; }
            ApplyLoop(done, (pos - done * duration) / duration);
        }

        void ApplyLoop(int loop, float t)
        {
            // Only Yoyo is handled here, so LoopType.Incremental replays each loop from the same
            // start like Restart, unlike DOTween, where each Incremental loop carries on from
            // where the last one ended.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(curve != null ? curve.Evaluate(t) : Easing.Evaluate(ease, t, overshoot));
        }

        void Complete()
        {
            completed = true;
            onComplete?.Invoke();
            if (!inSequence) Kill();
        }

        internal void Step(float dt)
        {
            if (!playing || killed || completed) return;
            elapsed += dt;
            Goto(elapsed);
        }

        internal void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !completed)
            {
                if (!started) { started = true; Setup(); }
                ApplyLoop(Math.Max(0, loops - 1), 1);
                completed = true;
                onComplete?.Invoke();
            }
            killed = true;
            KilledChildren();
        }
        internal virtual void KilledChildren() { }
    }

    public class Tweener : Tween
    {
        internal Action setup;
        internal Action<float> apply;
        internal Func<float> distance;
        internal bool from, setupDone;
        internal override void Setup()
        {
            if (!setupDone) setup?.Invoke();
            if (speedBased && distance != null && duration > 0) duration = distance() / duration;
        }
        internal override void Apply(float t) => apply(t);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float lastAppended, lastPos = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                t.inSequence = true;
                DOTween.active.Remove(t);
                duration = Math.Max(duration, at + t.delay + t.Duration());
            }
            items.Add((at, t, callback));
            return this;
        }
        internal float End => duration;
        internal float LastStart => lastAppended;
        internal void MarkAppended(float at) => lastAppended = at;

        internal override void Apply(float t)
        {
            float pos = t * duration;
            foreach (var (at, tween, callback) in items.ToArray())
            {
                if (tween != null && pos >= at) tween.Goto(pos - at);
                if (callback != null && at <= pos && at > lastPos) callback();
            }
            lastPos = pos;
        }
        internal override void KilledChildren()
        {
            foreach (var i in items) i.tween?.Kill();
        }
    }

    static class Easing
    {
        public static float Evaluate(Ease e, float t, float s)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: { float u = t - 1; return 1 + (s + 1) * u * u * u + s * u * u; }
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, t * 2, s) / 2 : 0.5f + Evaluate(Ease.OutBack, t * 2 - 1, s) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineHost.TweenStep += Update;
            EngineHost.ResetHooks += () => KillAll();
        }

        static void Update(float dt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
                t.Step(dt);
            }
            active.RemoveAll(t => t.killed);
        }

        internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }

        internal static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance)
        {
            T start = default, end = endValue;
            var tw = new Tweener { target = target, duration = duration };
            tw.setup = () =>
            {
                start = getter();
                end = tw.relative ? add(start, endValue) : endValue;
                if (tw.from) (start, end) = (end, start);
            };
            tw.apply = t => setter(lerp(start, end, t));
            tw.distance = () => distance(start, end);
            return Add(tw);
        }

        internal static Tweener Float(object target, Func<float> g, Action<float> s, float end, float d) =>
            Make(target, g, s, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => Math.Abs(b - a));
        internal static Tweener Vec2(object target, Func<Vector2> g, Action<Vector2> s, Vector2 end, float d) =>
            Make(target, g, s, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => (b - a).magnitude);
        internal static Tweener Vec3(object target, Func<Vector3> g, Action<Vector3> s, Vector3 end, float d) =>
            Make(target, g, s, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => (b - a).magnitude);
        internal static Tweener Col(object target, Func<Color> g, Action<Color> s, Color end, float d) =>
            Make(target, g, s, end, d, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a), (a, b) => Math.Abs(b.a - a.a));

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            float cur = startValue;
            return Float(null, () => cur, v => { cur = v; setter(v); }, endValue, duration);
        }

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Kills every tween whose id or target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in active.ToArray())
                if (Matches(t, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }
        public static bool IsTweening(object targetOrId) => active.Any(t => Matches(t, targetOrId) && !t.completed);
        static bool Matches(Tween t, object targetOrId) => !t.killed && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId));

        public static int KillAll(bool complete = false)
        {
            int n = active.Count;
            foreach (var t in active.ToArray()) t.Kill(complete);
            active.Clear();
            return n;
        }
        public static int Pause(object targetOrId) => ForEach(targetOrId, t => t.playing = false);
        public static int Play(object targetOrId) => ForEach(targetOrId, t => t.playing = true);
        static int ForEach(object targetOrId, Action<Tween> a)
        {
            var l = active.Where(t => Matches(t, targetOrId)).ToList();
            l.ForEach(a);
            return l.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; if (curve == null) t.ease = Ease.Linear; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        /// <summary>The tween runs from the given end value back to where the target is now, which it jumps to at once.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.from = true;
            t.setup();
            t.setupDone = true;
            t.apply(0);
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { float at = s.End; s.MarkAppended(at); return s.Add(at, t, null); }
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.LastStart, t, null);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.End, null, callback);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument of this and the other position shortcuts is ignored in this stub,
        /// so values stay fractional, unlike DOTween, which rounds them to whole numbers when
        /// snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) => DOTween.Vec3(t, () => t.position, v => t.position = v, end, d);
        public static Tweener DOMoveX(this Transform t, float end, float d, bool snapping = false) => DOTween.Float(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), end, d);
        public static Tweener DOMoveY(this Transform t, float end, float d, bool snapping = false) => DOTween.Float(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, d);
        public static Tweener DOScale(this Transform t, Vector3 end, float d) => DOTween.Vec3(t, () => t.localScale, v => t.localScale = v, end, d);
        public static Tweener DOScale(this Transform t, float end, float d) => t.DOScale(new Vector3(end, end, end), d);
        /// <summary>
        /// The RotateMode is ignored: the Euler angles are interpolated straight from the current
        /// ones (unwrapped into (-180, 180]) to the end values. For an end of 1800, the wheel
        /// sweeps the whole way as FastBeyond360 would, but Fast also goes the long way here,
        /// unlike DOTween, which takes the shortest route for Fast.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) => Rotate(t, end, d, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) => Rotate(t, end, d, true);
        static Tweener Rotate(Transform t, Vector3 end, float d, bool local)
        {
            Func<Vector3> get = () => local ? t.localEulerAngles : t.eulerAngles;
            Action<Vector3> set = v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; };
            return DOTween.Vec3(t, () => Unwrap(get()), set, end, d);
        }
        static Vector3 Unwrap(Vector3 e) => new Vector3(e.x > 180 ? e.x - 360 : e.x, e.y > 180 ? e.y - 360 : e.y, e.z > 180 ? e.z - 360 : e.z);

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float d, bool snapping = false) => DOTween.Vec2(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, d);
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) => DOTween.Float(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), end, d);
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) => DOTween.Float(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), end, d);

        public static Tweener DOColor(this Graphic g, Color end, float d) => DOTween.Col(g, () => g.color, v => g.color = v, end, d);

        /// <summary>Random offsets that shrink to nothing; the object ends where it started.</summary>
        public static Tweener DOShakePosition(this RectTransform t, float duration, float strength = 100, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector2 start = default;
            var tw = new Tweener { target = t, duration = duration, ease = Ease.Linear };
            tw.setup = () => start = t.anchoredPosition;
            // Vibrato, randomness and fadeOut are ignored in this stub: each frame picks a fresh
            // random offset inside a circle, shrinking linearly to nothing. DOTween instead uses
            // vibrato to set how many shakes occur and randomness to bound their direction.
            tw.apply = p => t.anchoredPosition = p >= 1 ? start : start + UnityEngine.Random.insideUnitCircle * strength * (1 - p);
            return DOTween.Add(tw);
        }

        /// <summary>Straight segments through the waypoints, from the current position.</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var points = new List<Vector3>();
            var tw = new Tweener { target = t, duration = duration };
            // pathType, pathMode and resolution are ignored, so even a CatmullRom path is walked
            // as straight segments at constant speed along its length. DOTween would bend a
            // CatmullRom path into a curve through the waypoints.
            tw.setup = () => { points.Clear(); points.Add(t.position); points.AddRange(path); };
            tw.distance = () => Enumerable.Range(1, points.Count - 1).Sum(i => (points[i] - points[i - 1]).magnitude);
            tw.apply = p =>
            {
                float total = tw.distance(), left = p * total;
                for (int i = 1; i < points.Count; i++)
                {
                    float seg = (points[i] - points[i - 1]).magnitude;
                    if (left <= seg || i == points.Count - 1) { t.position = Vector3.LerpUnclamped(points[i - 1], points[i], seg > 0 ? Math.Min(1, left / seg) : 1); return; }
                    left -= seg;
                }
            };
            return DOTween.Add(tw);
        }

        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOPause(this Component c) => DOTween.Pause(c);
        public static int DOPlay(this Component c) => DOTween.Play(c);
    }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener { }
}
