// Stand-in for the DOTween tweening plug-in (DG.Tweening): the members the game calls.
// A tween is a time position over a duration; a runner component advances it each frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        float duration, position;
        int loops = 1;
        Action<float> apply;

        public Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
        }

        public float Duration() { return duration; }

        // Time position over all loops; -1 loops never ends.
        public float fullPosition
        {
            get { return position; }
            set
            {
                position = loops < 0 ? Math.Max(0f, value) : Mathf.Clamp(value, 0f, duration * loops);
                apply(position);
            }
        }

        public Tween SetEase(Ease ease) { return this; }
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
    }

    public class TweenRunner : MonoBehaviour
    {
        public Tween tween;

        void Update()
        {
            tween.fullPosition += Time.deltaTime;
        }
    }

    public static class ShortcutExtensions
    {
        // LocalAxisAdd: adds endValue to the local angles over each loop, at a linear pace.
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            float done = 0f;
            Tween tween = new Tween(duration, position =>
            {
                float part = position / duration;
                target.localEulerAngles = target.localEulerAngles + endValue * (part - done);
                done = part;
            });
            target.gameObject.AddComponent<TweenRunner>().tween = tween;
            return tween;
        }
    }
}
