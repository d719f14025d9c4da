// Stand-in for DOTween (DG.Tweening), not to be had here: the shortcut tweens the game calls,
// advanced each frame by a hidden object of this stand-in, with onComplete fired at the end;
// DOKill and DOPause stop a target's tweens. A tween whose target is destroyed ends silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal Component m_Target;
        internal float m_Duration;
        internal float m_Elapsed;
        internal Ease m_Ease = Ease.OutQuad;
        internal Action<float> m_Apply;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored in this stub, unlike DOTween, which rounds the tweened values to
            // whole numbers when it is true.
            Vector3 from = target.position;
            return Run(target, duration, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.position.y;
            return Run(target, duration, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, Mathf.Lerp(from, endValue, t), p.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.y;
            return Run(target, duration, t =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, Mathf.Lerp(from, endValue, t), p.z);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Run(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        // Shakes around the start position, weaker towards the end when fadeOut, and ends there.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = target.localPosition;
            // vibrato and randomness are ignored here, and a new random offset is picked each
            // frame, whereas DOTween uses them to shape the shake.
            Tweener tween = Run(target, duration, t =>
            {
                float power = t >= 1 ? 0 : strength * (fadeOut ? 1 - t : 1);
                target.localPosition = from + new Vector3(UnityEngine.Random.Range(-power, power), UnityEngine.Random.Range(-power, power), 0);
            });
            tween.m_Ease = Ease.Linear;
            return tween;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            // complete is ignored: the tweens are dropped where they stand and onComplete never
            // fires, while DOTween moves them to their end first when complete is true.
            return TweenRunner.Stop(target);
        }

        public static int DOPause(this Component target)
        {
            // Pausing drops the tweens for good in this stub, unlike DOTween, where a paused tween
            // stays and can be played again.
            return TweenRunner.Stop(target);
        }

        private static Tweener Run(Component target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { m_Target = target, m_Duration = duration, m_Apply = apply };
            TweenRunner.Add(tween);
            return tween;
        }
    }

    // The hidden object that advances the tweens each frame.
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_Runner;
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (s_Runner == null)
            {
                s_Tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<TweenRunner>();
            }
            s_Tweens.Add(tween);
        }

        internal static int Stop(Component target)
        {
            return s_Tweens.RemoveAll(t => ReferenceEquals(t.m_Target, target));
        }

        private void Update()
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.m_Target == null)
                {
                    s_Tweens.Remove(tween);
                    continue;
                }
                tween.m_Elapsed += Time.deltaTime;
                float t = tween.m_Duration <= 0 ? 1 : Mathf.Clamp01(tween.m_Elapsed / tween.m_Duration);
                tween.m_Apply(tween.m_Ease == Ease.Linear ? t : t * (2 - t));
                if (t >= 1)
                {
                    s_Tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }
}
