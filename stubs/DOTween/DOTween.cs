// Stand-in for DOTween (DG.Tweening): tweens interpolate over the engine's frames with their ease, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutBack, InBack, Flash }
    public enum LoopType { Restart, Yoyo, Incremental }
    public delegate void TweenCallback();

    public class Tween
    {
        internal Func<bool> alive;
        internal Action<float> apply;
        internal Action start;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool started, killed;

        public void Kill() => killed = true;

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: case Ease.Flash: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.InBack: return 2.70158f * t * t * t - 1.70158f * t * t;
                case Ease.OutBack: { float u = t - 1f; return 1f + 2.70158f * u * u * u + 1.70158f * u * u; }
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        /// <summary>Advances by dt; false once the tween is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed || !alive()) return false;
            if (!started) { started = true; start?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            apply(Eased(backwards ? 1f - t : t));
            if (t < 1f) return true;
            loopsDone++;
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = 0f;
                return true;
            }
            onComplete?.Invoke();
            return false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();
        private static bool hooked;

        internal static Tweener Add<T>(Func<bool> alive, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tween = new Tweener { alive = alive, duration = duration };
            T from = default;
            tween.start = () => from = getter();
            tween.apply = k => setter(lerp(from, end, k));
            running.Add(tween);
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnUpdate += Step;
            }
            return tween;
        }

        private static void Step()
        {
            foreach (var t in running.ToArray())
                if (!t.Advance(Time.deltaTime)) running.Remove(t);
        }

        internal static void Reset()
        {
            running.Clear();
            hooked = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 LerpV(Vector3 a, Vector3 b, float k) => a + (b - a) * k;
        private static float LerpF(float a, float b, float k) => a + (b - a) * k;

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(() => t, () => t.position, v => t.position = v, end, duration, LerpV);
        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            DOTween.Add(() => t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, duration, LerpF);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(() => t, () => t.localPosition, v => t.localPosition = v, end, duration, LerpV);
        public static Tweener DOScale(this Transform t, float end, float duration) =>
            DOTween.Add(() => t, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end), duration, LerpV);
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(() => t, () => t.localScale, v => t.localScale = v, end, duration, LerpV);
        public static Tweener DORotate(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(() => t, () => t.eulerAngles, v => t.eulerAngles = v, end, duration, LerpV);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(() => t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration, LerpV);
        public static Tweener DOFade(this Graphic g, float end, float duration) =>
            DOTween.Add(() => g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), end, duration, LerpF);
    }
}
