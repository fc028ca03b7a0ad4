// A plain stand-in for DOTween (DG.Tweening), not the real one: tweens and sequences that run as the
// host's frames pass, with a linear ease.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration;
        internal Action onStart;
        internal Action<float> onUpdate;
        float elapsed;
        bool begun;

        /// <summary>
        /// Runs for up to dt seconds, leaves in dt what is left over, and tells whether it is done.
        /// </summary>
        internal virtual bool Step(ref float dt)
        {
            if (!begun)
            {
                begun = true;
                onStart?.Invoke();
            }
            float left = duration - elapsed;
            if (dt >= left)
            {
                elapsed = duration;
                dt -= left;
            }
            else
            {
                elapsed += dt;
                dt = 0f;
            }
            onUpdate?.Invoke(duration > 0f ? elapsed / duration : 1f);
            return elapsed >= duration;
        }
    }

    /// <summary>
    /// Runs its steps one after another.
    /// </summary>
    public class Sequence : Tween
    {
        readonly Queue<Tween> steps = new Queue<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.playing.Remove(tween);
            steps.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Enqueue(new Tween { onUpdate = t => callback() });
            return this;
        }

        internal override bool Step(ref float dt)
        {
            while (steps.Count > 0 && steps.Peek().Step(ref dt))
            {
                steps.Dequeue();
            }
            return steps.Count == 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        public static void Init()
        {
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            playing.Add(tween);
            return tween;
        }

        /// <summary>
        /// Host side, once a frame: advances every playing tween by the frame's time.
        /// </summary>
        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in playing.ToArray())
            {
                float dt = deltaTime;
                if (tween.Step(ref dt)) playing.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves y from where it is when the tween starts to endValue over duration seconds.
        /// </summary>
        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Play(new Tween
            {
                duration = duration,
                onStart = () => from = target.position.y,
                onUpdate = t => target.position = new Vector3(target.position.x, from + (endValue - from) * t, target.position.z)
            });
        }
    }
}
