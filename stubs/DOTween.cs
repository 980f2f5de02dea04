// Stand-in for DOTween (DG.Tweening): the tween shortcuts the game uses, moving values linearly over simulated
// time (advanced by Engine.Frame) and then running OnComplete. Tweens on destroyed targets are dropped.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal double elapsed;
        internal int createdFrame = Engine.frameCount;
        internal TweenCallback onComplete;
        internal Func<Action<float>> setup;   // captures the start value at the first update, returns the applier
        Action<float> apply;

        // true when finished
        internal bool Advance(float dt)
        {
            if (apply == null) apply = setup();
            elapsed += dt;
            // Progress is linear here, while DOTween's default ease is OutQuad, so the in-between
            // values differ from the library's.
            bool done = duration <= 0 || elapsed >= duration - 1e-5;
            apply(done ? 1f : (float)(elapsed / duration));
            return done;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            var t = new Tweener { target = target, duration = duration, setup = setup };
            Engine.tweens.Add(t);
            return t;
        }

        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.color.a;
                return p => { var c = target.color; c.a = Lerp(start, endValue, p); target.color = c; };
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                var start = target.position;
                return p => target.position = Vector3.LerpUnclamped(start, endValue, p);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                var start = target.localPosition;
                return p => target.localPosition = Vector3.LerpUnclamped(start, endValue, p);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.localPosition.y;
                return p => { var v = target.localPosition; v.y = Lerp(start, endValue, p); target.localPosition = v; };
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                var start = target.localScale;
                return p => target.localScale = Vector3.LerpUnclamped(start, new Vector3(endValue, endValue, endValue), p);
            });
        }

        // straight line to endValue plus numJumps arcs of height jumpPower on y
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return Make(target, duration, () =>
            {
                var start = target.localPosition;
                return p =>
                {
                    var v = Vector3.LerpUnclamped(start, endValue, p);
                    float f = p * Math.Max(1, numJumps);
                    f -= (float)Math.Floor(f);
                    if (p < 1f) v.y += jumpPower * 4f * f * (1f - f);
                    target.localPosition = v;
                };
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.anchoredPosition.x;
                return p => { var v = target.anchoredPosition; v.x = Lerp(start, endValue, p); target.anchoredPosition = v; };
            });
        }
    }
}
