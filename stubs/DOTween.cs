// Small replacement for the DOTween library (not served), with only the calls the game makes:
// tweens really move their transform over time, advanced every frame by a hidden runner
// behaviour that the first tween creates.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { LocalAxisAdd }
    public enum LoopType { Incremental }
    public enum Ease { Linear }

    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool autoKill = true, playing = true, killed;

        /// <summary>
        /// Moves the target from one point of the tween's progress to another (1 is one loop).
        /// </summary>
        internal Action<float, float> step;

        internal void Advance(float deltaTime)
        {
            float from = elapsed / duration;
            elapsed += deltaTime;
            float to = elapsed / duration;
            bool done = loops >= 0 && to >= Math.Max(1, loops);
            if (done) to = Math.Max(1, loops);
            step(from, to);
            if (done)
            {
                playing = false;
                killed = autoKill;
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static int PlayAll(Transform target)
        {
            int count = 0;
            foreach (var t in tweens)
            {
                if (t.target == target && !t.killed && !t.playing)
                {
                    t.playing = true;
                    count++;
                }
            }
            return count;
        }

        void Update()
        {
            tweens.RemoveAll(t => t.killed || t.target == null);
            foreach (var t in tweens.ToArray())
            {
                if (t.playing) t.Advance(Time.deltaTime);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = target.localPosition;
            return TweenRunner.Add(new Sequence
            {
                target = target,
                duration = duration,
                step = (from, to) => target.localPosition = Vector3.Lerp(start, endValue, to)
                    + Vector3.up * jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * to * numJumps)),
            });
        }

        /// <summary>
        /// Turns about the local axes, as the game's only mode, LocalAxisAdd, does.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return TweenRunner.Add(new Tweener
            {
                target = target,
                duration = duration,
                step = (from, to) => target.localRotation = target.localRotation * Quaternion.Euler(endValue * (to - from)),
            });
        }

        public static int DOPlay(this Transform target) => TweenRunner.PlayAll(target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>
        /// -1 loops for ever; an Incremental loop goes on from where the last one ended.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) => t.playing && !t.killed;
        public static void Play(this Tween t) => t.playing = !t.killed;
        public static void Pause(this Tween t) => t.playing = false;
    }
}
