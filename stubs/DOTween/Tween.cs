// Small replacement for DOTween (DG.Tweening): Transform.DOLocalMove moves localPosition over its
// duration, frame by frame, and the tween is killed when complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        public bool active = true;
        public bool playedOnce;
        public float position;
        internal int completedLoops;
        internal Transform target;
        internal Vector3 startValue, endValue;
        internal float duration;

        internal void Step(float deltaTime)
        {
            if (target == null)
            {
                active = false;
                return;
            }
            if (!playedOnce)
            {
                playedOnce = true;
                startValue = target.localPosition;
            }
            position = Math.Min(position + deltaTime, duration);
            // The movement is linear, unlike DOTween, whose default ease is OutQuad.
            target.localPosition = startValue + (endValue - startValue) * (duration > 0f ? position / duration : 1f);
            if (position >= duration)
            {
                completedLoops = 1;
                active = false;
            }
        }
    }

    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween t) => t.completedLoops > 0;

        public static int CompletedLoops(this Tween t) => t.completedLoops;
    }

    public static class ShortcutExtensions
    {
        static TweenRunner runner;

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            var tween = new Tween { target = target, endValue = endValue, duration = duration };
            runner.tweens.Add(tween);
            return tween;
        }

        class TweenRunner : MonoBehaviour
        {
            internal readonly List<Tween> tweens = new List<Tween>();

            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    t.Step(Time.deltaTime);
                }
                tweens.RemoveAll(t => !t.active);
            }
        }
    }
}
