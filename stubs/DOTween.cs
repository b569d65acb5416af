// Stand-in for DOTween (namespace DG.Tweening): the punch-scale tween, run each frame by the stand-in engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal Vector3 start, punch;
        internal float duration, elapsed;
        internal int vibrato;
        internal Action complete;

        public Tweener OnComplete(Action action)
        {
            complete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>Puts the target's running tweens back at their start.</summary>
        public static int DORewind(this Transform target)
        {
            var running = tweens.Where(t => t.target == target).ToList();
            foreach (var tween in running)
            {
                tween.elapsed = 0;
                target.localScale = tween.start;
            }
            return running.Count;
        }

        /// <summary>The scale swings about its start, vibrato times, fading, then settles back.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var tween = new Tweener { target = target, start = target.localScale, punch = punch, duration = duration, vibrato = vibrato };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step()
        {
            foreach (var tween in tweens.ToList())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                float k = Math.Min(1, tween.elapsed / tween.duration);
                tween.target.localScale = tween.start + tween.punch * (float)(Math.Sin(k * tween.vibrato * Math.PI) * (1 - k));
                if (k < 1) continue;
                tweens.Remove(tween);
                tween.target.localScale = tween.start;
                if (tween.complete != null) Engine.Guard(tween.complete);
            }
        }
    }
}
