// Stand-in for DOTween (DG.Tweening): tweens and sequences, run by an updater object on scaled or unscaled
// time. A tween takes its start value when it starts, ends exactly on its end value, and dies with its target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();
	public delegate T DOGetter<out T> ();
	public delegate void DOSetter<in T> (T value);

	public abstract class Tween
	{
		internal readonly UnityEngine.Object target;
		internal float duration, elapsed;
		internal int loops = 1, loopsDone;
		internal bool unscaled, started, done, killed, nested;
		internal TweenCallback onComplete, onUpdate;

		protected Tween (UnityEngine.Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			TweenUpdater.Add (this);
		}

		public void Kill () { killed = true; }

		internal virtual bool Dead { get { return killed || (target is UnityEngine.Object t && t == null); } }

		internal abstract void Begin ();
		internal abstract void Apply (float progress);
		internal virtual void Rewind () { }

		internal void Goto (float time)
		{
			if (!started) {
				started = true;
				Begin ();
			}
			Apply (duration > 0 ? Math.Min (1, time / duration) : 1);
			if (onUpdate != null) onUpdate ();
		}
	}

	public class Tweener : Tween
	{
		readonly Action begin;
		readonly Action<float> apply;

		internal Tweener (UnityEngine.Object target, float duration, Action begin, Action<float> apply) : base (target, duration)
		{
			this.begin = begin;
			this.apply = apply;
		}

		internal override void Begin () { begin (); }
		internal override void Apply (float progress) { apply (progress); }
	}

	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween> ();
		readonly List<float> starts = new List<float> ();
		float lastStart;

		internal Sequence () : base (null, 0) { }

		public Sequence Append (Tween t)
		{
			lastStart = duration;
			return Join (t);
		}

		public Sequence Join (Tween t)
		{
			t.nested = true;
			items.Add (t);
			starts.Add (lastStart);
			duration = Math.Max (duration, lastStart + t.duration);
			return this;
		}

		internal override bool Dead { get { return base.Dead || items.Exists (t => t.Dead); } }

		internal override void Begin () { }

		internal override void Apply (float progress)
		{
			float time = progress * duration;
			for (int i = 0; i < items.Count; i++) {
				Tween t = items[i];
				if (t.done || time < starts[i]) continue;
				t.Goto (time - starts[i]);
				if (time >= starts[i] + t.duration) {
					t.done = true;
					if (t.onComplete != null) t.onComplete ();
				}
			}
		}

		internal override void Rewind ()
		{
			foreach (Tween t in items) t.done = false;
		}
	}

	class TweenUpdater : MonoBehaviour
	{
		static TweenUpdater instance;
		readonly List<Tween> tweens = new List<Tween> ();

		internal static void Add (Tween t)
		{
			if (instance == null) {
				instance = new GameObject ("[DOTween]").AddComponent<TweenUpdater> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			instance.tweens.Add (t);
		}

		void Update ()
		{
			foreach (Tween t in tweens.ToArray ()) {
				if (t.nested || t.Dead) {
					tweens.Remove (t);
					continue;
				}
				t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.elapsed < t.duration) {
					t.Goto (t.elapsed);
					continue;
				}
				t.Goto (t.duration);
				if (t.loops < 0 || ++t.loopsDone < t.loops) {
					t.elapsed = t.duration > 0 ? t.elapsed - t.duration : 0;
					t.Rewind ();
				} else {
					tweens.Remove (t);
					if (t.onComplete != null) t.onComplete ();
				}
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence () { return new Sequence (); }

		public static Tweener To (DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			int start = 0;
			return new Tweener (null, duration, () => start = getter (), p => setter (p >= 1 ? endValue : (int)Math.Round (start + (endValue - start) * p)));
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetLoops<T> (this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetUpdate<T> (this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T> (this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove (this Transform t, Vector3 end, float duration)
		{
			return To (t, () => t.localPosition, v => t.localPosition = v, end, duration);
		}

		public static Tweener DOLocalMoveX (this Transform t, float end, float duration)
		{
			return To (t, () => t.localPosition.x, x => t.localPosition.x = x, end, duration);
		}

		public static Tweener DOLocalMoveY (this Transform t, float end, float duration)
		{
			return To (t, () => t.localPosition.y, y => t.localPosition.y = y, end, duration);
		}

		public static Tweener DOScale (this Transform t, Vector3 end, float duration)
		{
			return To (t, () => t.localScale, v => t.localScale = v, end, duration);
		}

		/// <summary>Shakes the scale about its start value, fading out, and returns to it.</summary>
		public static Tweener DOPunchScale (this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			Vector3 start = Vector3.one;
			// elasticity is ignored here, unlike DOTween, where it sets how far the shake goes
			// past its start value.
			return new Tweener (t, duration, () => start = t.localScale,
				p => t.localScale = p >= 1 ? start : start + punch * (float)(Math.Sin (p * vibrato * Math.PI) * (1 - p)));
		}

		public static Tweener DOFade (this CanvasGroup g, float end, float duration)
		{
			return To (g, () => g.alpha, a => g.alpha = a, end, duration);
		}

		static Tweener To (UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
		{
			float start = 0;
			return new Tweener (target, duration, () => start = get (), p => set (p >= 1 ? end : start + (end - start) * p));
		}

		static Tweener To (UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener (target, duration, () => start = get (), p => set (p >= 1 ? end : start + (end - start) * p));
		}
	}
}
