// Stand-in for GoKit, the tween library, which can't be had here: a tween moves its target's
// properties with the frames (every ease runs linear), ends on the exact end values, then calls
// its complete handlers once.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { BackOut, BackIn, BounceOut, CubicIn }

public class GoTweenConfig {
	internal List<KeyValuePair<string, object>> ends = new List<KeyValuePair<string, object>>();
	internal List<Action<GoTween>> handlers = new List<Action<GoTween>>();

	GoTweenConfig Prop(string name, object end) {
		ends.Add(new KeyValuePair<string, object>(name, end));
		return this;
	}

	public GoTweenConfig position(Vector3 end) { return Prop("position", end); }
	public GoTweenConfig localPosition(Vector3 end) { return Prop("localPosition", end); }
	public GoTweenConfig scale(Vector3 end) { return Prop("localScale", end); }
	public GoTweenConfig scale(float end) { return scale(new Vector3(end, end, end)); }
	public GoTweenConfig floatProp(string name, float end) { return Prop(name, end); }
	/// <summary>
	/// The ease is ignored here, so a BackOut or BounceOut tween never overshoots or bounces as
	/// GoKit's eased tweens do.
	/// </summary>
	public GoTweenConfig setEaseType(GoEaseType ease) { return this; }

	public GoTweenConfig onComplete(Action<GoTween> handler) {
		handlers.Add(handler);
		return this;
	}
}

public class GoTween {
	internal object target;
	internal List<Action<GoTween>> handlers;
	float duration, elapsed;
	List<PropertyInfo> props = new List<PropertyInfo>();
	List<object> starts = new List<object>(), ends = new List<object>();

	internal GoTween(object target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		handlers = config.handlers;
		foreach (KeyValuePair<string, object> end in config.ends) {
			PropertyInfo p = target.GetType().GetProperty(end.Key);
			props.Add(p);
			starts.Add(p.GetValue(target));
			ends.Add(end.Value);
		}
	}

	public GoTween setOnCompleteHandler(Action<GoTween> handler) {
		handlers.Add(handler);
		return this;
	}

	/// <summary>Moves the values on; true once they stand at their ends.</summary>
	internal bool Step(float dt) {
		elapsed += dt;
		float t = Math.Min(1f, elapsed / duration);
		for (int i = 0; i < props.Count; i++) {
			object v = ends[i];
			// Only float and Vector3 values are moved between their ends in this stub.
			if (t < 1 && v is float) v = (float)starts[i] + ((float)v - (float)starts[i]) * t;
			else if (t < 1) v = Vector3.Lerp((Vector3)starts[i], (Vector3)v, t);
			props[i].SetValue(target, v);
		}
		return t >= 1;
	}
}

/// <summary>Runs the tweens each frame from a hidden object that outlives the levels.</summary>
public class Go : MonoBehaviour {
	static Go instance;
	static List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config) {
		if (!instance) {
			GameObject go = new GameObject("GoKit");
			go.hideFlags = HideFlags.HideInHierarchy;
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		GoTween tween = new GoTween(target, duration, config);
		tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target) { tweens.RemoveAll(t => t.target == target); }

	void Update() {
		foreach (GoTween tween in tweens.ToArray()) {
			UnityEngine.Object o = tween.target as UnityEngine.Object;
			if (!tweens.Contains(tween)) continue;
			if (o != null && !o) {
				tweens.Remove(tween);
			} else if (tween.Step(Time.deltaTime)) {
				tweens.Remove(tween);
				foreach (Action<GoTween> handler in tween.handlers.ToArray()) handler(tween);
			}
		}
	}
}

public static class GoTransformExtensions {
	public static GoTween scaleTo(this Transform self, float duration, Vector3 end, bool isRelative) {
		return Go.to(self, duration, new GoTweenConfig().scale(isRelative ? self.localScale + end : end));
	}
}
