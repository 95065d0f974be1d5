// Stand-in for DOTween (DG.Tweening, the tween engine): DOTween.To, Tween/Tweener, the settings the app chains
// (SetEase, SetLoops, OnComplete, Play), Ease, LoopType and the getter/setter delegates of DG.Tweening.Core.
// Tweens play at once (auto-play), move their value each frame by Time.deltaTime, call OnComplete at the end and
// are then dropped (auto-kill). A hidden component on a DontDestroyOnLoad GameObject, made at the first tween,
// drives them from its Update. A tween whose target object was destroyed is dropped silently.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease has many more curves, such as InQuad, InOutSine and OutBounce, but this stub
    /// offers only these two.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    /// <summary>
    /// DOTween's LoopType also has Yoyo, which plays every other loop backwards. This stub has only
    /// Restart and Incremental.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Incremental
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isComplete;
        private bool started;
        private float position;
        private int completedLoops;

        /// <summary>Reads the start value(s), at the tween's first update.</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at eased time t of the loop; loopOffset counts the whole changes already added (incremental loops).</summary>
        internal abstract void Apply(float t, int loopOffset);

        internal void Advance(float deltaTime)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            position += deltaTime;
            while (position >= duration)
            {
                if (loops > 0 && completedLoops + 1 >= loops)
                {
                    Complete();
                    return;
                }
                position = duration > 0f ? position - duration : 0f;
                completedLoops++;
                if (duration <= 0f)
                    break;
            }
            Apply(Evaluate(easeType, duration > 0f ? position / duration : 1f), LoopOffset(completedLoops));
        }

        /// <summary>Goes to the end of the last loop and calls OnComplete.</summary>
        internal void Complete()
        {
            if (isComplete)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            isComplete = true;
            Apply(1f, LoopOffset(loops > 0 ? loops - 1 : completedLoops));
            if (onComplete != null)
                onComplete();
        }

        private int LoopOffset(int loop)
        {
            return loopType == LoopType.Incremental ? loop : 0;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float, int> apply;

        internal Tweener(object target, float duration, Action startup, Action<float, int> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float t, int loopOffset)
        {
            apply(t, loopOffset);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> sTweens = new List<Tween>();
        private static DOTweenComponent sDriver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return Add(new Tweener(null, duration,
                () => start = getter(),
                (t, loop) => setter(start + (endValue - start) * (loop + t))));
        }

        internal static Tweener Add(Tweener tween)
        {
            if (sDriver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                sDriver = go.AddComponent<DOTweenComponent>();
            }
            sTweens.Add(tween);
            return tween;
        }

        /// <summary>Pauses (or, with kill, removes) the tweens of a target; the count they touched.</summary>
        internal static int ForTarget(object target, bool kill, bool complete)
        {
            int count = 0;
            foreach (Tween tween in sTweens.ToArray())
            {
                if (tween.target != target || tween.isComplete)
                    continue;
                count++;
                if (!kill)
                {
                    tween.isPlaying = false;
                    continue;
                }
                sTweens.Remove(tween);
                if (complete)
                    tween.Complete();
            }
            return count;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                if (!sTweens.Contains(tween) || !tween.isPlaying)
                    continue;
                Object unityTarget = tween.target as Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                {
                    sTweens.Remove(tween);
                    continue;
                }
                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween's target or callback failed and the tween was killed: " + e);
                    tween.isComplete = true;
                }
                if (tween.isComplete)
                    sTweens.Remove(tween);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }
    }
}
