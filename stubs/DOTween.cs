// Stand-in for the DOTween kit (namespace DG.Tweening): DOMove and DOScale move or scale a
// Transform frame by frame on scaled time with the default ease, then call OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { InOutExpo }

    public static class DOTween
    {
        public static Ease defaultEaseType;
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        TweenCallback onComplete;

        /// <summary>
        /// The ease is always InOutExpo and DOTween.defaultEaseType is never read, unlike DOTween,
        /// where a new tween takes the default ease.
        /// </summary>
        internal Tweener(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
        {
            float elapsed = 0;
            Engine.tweens.Add(() =>
            {
                if (!target) return true;
                elapsed += Engine.Step * Time.timeScale;
                float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
                apply(from + (to - from) * InOutExpo(t));
                if (t < 1) return false;
                onComplete?.Invoke();
                return true;
            });
        }

        static float InOutExpo(float t) =>
            t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, target.position, endValue, duration, v => target.position = v);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, target.localScale, endValue, duration, v => target.localScale = v);
    }
}
