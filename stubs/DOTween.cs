// Stand-in for DOTween (DG.Tweening): sequences of blendable move and scale tweens and callbacks,
// advanced each host frame as DOTween's own updater would, killed when complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InSine, OutSine,
    }

    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool killed;

        public bool IsPlaying() => !killed && elapsed < duration;

        public void Kill() => killed = true;
    }

    /// <summary>
    /// Adds to its target the part of the change that each step covers, so tweens blend; a callback
    /// is a tweener without duration whose one step calls it.
    /// </summary>
    public class Tweener : Tween
    {
        internal Action<float> add;
        /// <summary>
        /// A tweener without SetEase runs linearly in this stub; DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease;
        float done;

        internal void Goto(float progress)
        {
            progress = (float)(ease == Ease.InSine ? 1 - Math.Cos(progress * Math.PI / 2) : ease == Ease.OutSine ? Math.Sin(progress * Math.PI / 2) : progress);
            if (progress != done)
            {
                add(progress - done);
                done = progress;
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tweener tween)> items = new List<(float, Tweener)>();

        public Sequence Append(Tweener t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tweener t)
        {
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add((atPosition, new Tweener { add = step => callback() }));
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal void Advance(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            foreach (var (at, tween) in items)
            {
                tween.Goto(tween.duration > 0 ? Math.Clamp((elapsed - at) / tween.duration, 0f, 1f) : elapsed >= at ? 1 : 0);
            }
            killed |= elapsed >= duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Sequence> sequences = new List<Sequence>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            sequences.Add(s);
            return s;
        }

        internal static void Advance(float deltaTime)
        {
            sequences.RemoveAll(s => s.killed);
            foreach (var s in sequences.ToArray())
            {
                s.Advance(deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Here a tweener moves its target only while it is part of a sequence; in DOTween a tween
        /// made by this shortcut plays on its own.
        /// </summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return new Tweener { duration = duration, add = p => target.position += byValue * p };
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return new Tweener { duration = duration, add = p => target.localScale += byValue * p };
        }
    }
}
