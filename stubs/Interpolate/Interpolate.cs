// Replacement for the tween library (Interpolate.Position, Scale, Eulers): each tween starts when made and
// moves, scales or turns its Transform over game time, on its own, until its duration ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Interpolate
{
    public abstract class Tween
    {
        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in running.ToArray()) t.Step(Time.deltaTime);
            }
        }

        static readonly List<Tween> running = new List<Tween>();
        static Runner runner;
        readonly Transform target;
        readonly Vector3 from, to;
        readonly float duration;
        readonly Action onComplete;
        float elapsed;

        protected Tween(Transform target, Vector3 from, Vector3 to, float duration, Action onComplete)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.onComplete = onComplete;
            if (runner == null)
            {
                runner = new GameObject("Tweens").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
                running.Clear();
            }
            running.Add(this);
            Apply(target, from);
        }

        protected abstract void Apply(Transform t, Vector3 value);

        void Step(float dt)
        {
            if (target == null) { running.Remove(this); return; }
            elapsed += dt;
            float k = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(target, Vector3.Lerp(from, to, k));
            if (k < 1f) return;
            running.Remove(this);
            onComplete?.Invoke();
        }
    }

    public class Position : Tween
    {
        readonly bool local;
        public Position(Transform target, Vector3 from, Vector3 to, float duration, bool local = false, Action onComplete = null)
            : base(target, from, to, duration, onComplete) { this.local = local; Apply(target, from); }
        protected override void Apply(Transform t, Vector3 value) { if (local) t.localPosition = value; else t.position = value; }
    }

    public class Scale : Tween
    {
        public Scale(Transform target, Vector3 from, Vector3 to, float duration, Action onComplete = null)
            : base(target, from, to, duration, onComplete) { }
        protected override void Apply(Transform t, Vector3 value) => t.localScale = value;
    }

    public class Eulers : Tween
    {
        readonly bool local;
        public Eulers(Transform target, Vector3 from, Vector3 to, float duration, bool local = false, Action onComplete = null)
            : base(target, from, to, duration, onComplete) { this.local = local; Apply(target, from); }
        protected override void Apply(Transform t, Vector3 value) { if (local) t.localEulerAngles = value; else t.eulerAngles = value; }
    }
}
