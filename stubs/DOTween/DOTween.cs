// Replacement for DOTween (DG.Tweening): the tweens the scripts call, each moving its value over
// its duration in game time, driven every frame by a behaviour of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        Linear,
        InOutBounce,
        Flash
    }

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Advances one frame; true once it has ended.</summary>
        internal bool Update(float deltaTime)
        {
            // As in safe mode, a tween whose target is gone stops quietly.
            if (!target)
            {
                return true;
            }
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply(Evaluate(ease, t));
            if (t < 1)
            {
                return false;
            }
            if (onComplete != null)
            {
                try
                {
                    onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return true;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                // Flash falls through to the linear curve in this stub; DOTween's Flash is a
                // separate ease that makes the value flash back and forth.
                case Ease.Flash:
                    return t;
                case Ease.InOutBounce:
                    return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default:
                    return t * (2 - t);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static DOTweenComponent driver;

        /// <summary>A sizing hint; the list grows as needed.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action<float> apply)
        {
            if (!driver)
            {
                driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Update(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.To(target, duration, t => target.position = Vector3.LerpUnclamped(start, endValue, t));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            return DOTween.To(target, duration, t =>
            {
                Vector3 position = target.position;
                position.y = start + (endValue - start) * t;
                target.position = position;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.To(target, duration, t => target.localPosition = Vector3.LerpUnclamped(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.To(target, duration, t => target.localScale = Vector3.LerpUnclamped(start, endValue, t));
        }

        /// <summary>To the end point in numJumps hops of height jumpPower.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = target.position;
            // DOTween's DOJump returns a Sequence whose Y rises and falls with eases of its own.
            // Here a single linear Tweener adds a parabolic lift of jumpPower·4h(1−h), where h is
            // the fraction through the current hop. For example, numJumps 2 at t 0.25 gives h 0.5
            // and the full jumpPower.
            return DOTween.To(target, duration, t =>
            {
                float hop = t >= 1 ? 0 : t * numJumps % 1;
                target.position = Vector3.LerpUnclamped(start, endValue, t) + Vector3.up * (jumpPower * 4 * hop * (1 - hop));
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return DOTween.To(target, duration, t => target.color = Color.LerpUnclamped(start, endValue, t));
        }
    }
}
