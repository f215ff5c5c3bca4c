// Stand-in for the HOTween tween engine (Holoville.HOTween), a small working replacement: a tween
// moves float, Vector2/3 and Color fields and properties of its target by reflection each frame
// (scaled time), with the ease, delay, loops and OnComplete asked for; a Quaternion property is
// moved through its Euler angles. The frames come from a hidden object kept across scenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	public enum EaseType { EaseInQuad, EaseOutQuad, EaseOutSine, EaseOutElastic }

	public enum LoopType { Restart, Yoyo }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endValue) { props.Add(new KeyValuePair<string, object>(propName, endValue)); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public class Tweener
	{
		public EaseType easeType;

		internal object target;
		internal float duration;
		internal TweenParms parms;
		internal float elapsed;
		internal bool started;
		internal bool killed;
		internal readonly List<Property> properties = new List<Property>();

		internal class Property
		{
			public string name;
			public object endValue;
			public MemberInfo member;
			public Type type;
			public float[] from;
			public float[] to;
		}

		/// <summary>Advances the tween; true when it has ended.</summary>
		internal bool Step(float dt)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (!ReferenceEquals(unityTarget, null) && unityTarget == null) return true;
			elapsed += dt;
			if (elapsed < parms.delay) return false;
			if (!started)
			{
				started = true;
				foreach (Property p in properties) Begin(p);
			}
			float t = elapsed - parms.delay;
			// A loop count of -1, which HOTween takes as looping forever, plays once here: any
			// count below 1 is raised to 1, so such a tween ends and fires OnComplete after a
			// single duration.
			int loops = Math.Max(parms.loops, 1);
			bool done = duration <= 0 || t >= duration * loops;
			int cycle = done ? loops - 1 : (int)(t / duration);
			float fraction = done ? 1f : (t - cycle * duration) / duration;
			if (parms.loopType == LoopType.Yoyo && cycle % 2 == 1) fraction = 1f - fraction;
			float eased = Ease(easeType, fraction);
			foreach (Property p in properties) Apply(p, eased);
			if (done && parms.onComplete != null) parms.onComplete();
			return done;
		}

		private void Begin(Property p)
		{
			Type type = target.GetType();
			PropertyInfo pi = type.GetProperty(p.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (pi != null) { p.member = pi; p.type = pi.PropertyType; }
			else
			{
				FieldInfo fi = type.GetField(p.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				p.member = fi;
				p.type = fi.FieldType;
			}
			p.from = ToFloats(Get(p));
			p.to = ToFloats(p.type == typeof(float) ? Convert.ToSingle(p.endValue) : p.endValue);
		}

		private void Apply(Property p, float eased)
		{
			float[] v = new float[p.from.Length];
			for (int i = 0; i < v.Length; i++) v[i] = p.from[i] + (p.to[i] - p.from[i]) * eased;
			object value;
			// Only float, Vector2, Vector3 and Color members are written back as their own type,
			// and a Quaternion from three Euler angles; HOTween itself also tweens other types,
			// such as int and Rect.
			if (p.type == typeof(float)) value = v[0];
			else if (p.type == typeof(Vector2)) value = new Vector2(v[0], v[1]);
			else if (p.type == typeof(Vector3)) value = new Vector3(v[0], v[1], v[2]);
			else if (p.type == typeof(Color)) value = new Color(v[0], v[1], v[2], v[3]);
			else value = Quaternion.Euler(new Vector3(v[0], v[1], v[2]));
			if (p.member is PropertyInfo) ((PropertyInfo)p.member).SetValue(target, value);
			else ((FieldInfo)p.member).SetValue(target, value);
		}

		private object Get(Property p)
		{
			return p.member is PropertyInfo ? ((PropertyInfo)p.member).GetValue(target) : ((FieldInfo)p.member).GetValue(target);
		}

		private static float[] ToFloats(object o)
		{
			if (o is float) return new[] { (float)o };
			if (o is Vector2) { Vector2 v = (Vector2)o; return new[] { v.x, v.y }; }
			if (o is Vector3) { Vector3 v = (Vector3)o; return new[] { v.x, v.y, v.z }; }
			if (o is Color) { Color c = (Color)o; return new[] { c.r, c.g, c.b, c.a }; }
			if (o is Quaternion) { Vector3 e = ((Quaternion)o).eulerAngles; return new[] { e.x, e.y, e.z }; }
			return new[] { Convert.ToSingle(o) };
		}

		private static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
				case EaseType.EaseOutElastic:
					if (t <= 0 || t >= 1) return t;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
				default: return -t * (t - 2);
			}
		}
	}

	public class HOTween
	{
		private static readonly List<Tweener> _tweens = new List<Tweener>();
		private static GameObject _runner;

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (_runner == null)
			{
				_tweens.Clear();
				_runner = new GameObject("HOTween");
				_runner.AddComponent<HOTweenRunner>();
				UnityEngine.Object.DontDestroyOnLoad(_runner);
			}
			Tweener tween = new Tweener { target = target, duration = duration, parms = parms, easeType = parms.ease };
			foreach (KeyValuePair<string, object> prop in parms.props)
				tween.properties.Add(new Tweener.Property { name = prop.Key, endValue = prop.Value });
			_tweens.Add(tween);
			return tween;
		}

		public static void Kill(object target)
		{
			foreach (Tweener tween in _tweens.FindAll(t => ReferenceEquals(t.target, target))) tween.killed = true;
			_tweens.RemoveAll(t => t.killed);
		}

		internal static void Update(float dt)
		{
			foreach (Tweener tween in _tweens.ToArray())
			{
				if (tween.killed) continue;
				if (tween.Step(dt))
				{
					tween.killed = true;
					_tweens.Remove(tween);
				}
			}
		}
	}

	internal class HOTweenRunner : MonoBehaviour
	{
		private void Update() { HOTween.Update(Time.deltaTime); }
	}
}
