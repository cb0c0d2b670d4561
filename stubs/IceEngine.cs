// Stand-in for the IceEngine framework, which can't be had here: the facade that hands each
// notification to the registered mediators, level loading, time formatting and a timer.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IceEngine.Interfaces {
	public interface IMediator {
		void OnRegister();
		void HandleNotification(int name, object body);
	}

	public interface IFacade {
		void RegisterMediator(IMediator mediator);
		void SendNotification(int name, object body = null);
	}
}

namespace IceEngine.Patterns {
	using IceEngine.Interfaces;

	public class Facade : IFacade {
		public static readonly Facade Instance = new Facade();
		internal List<IMediator> mediators = new List<IMediator>();

		/// <summary>Keeps one mediator per type: a new one replaces the old.</summary>
		public void RegisterMediator(IMediator mediator) {
			mediators.RemoveAll(m => m.GetType() == mediator.GetType());
			mediators.Add(mediator);
			mediator.OnRegister();
		}

		public void SendNotification(int name, object body = null) {
			foreach (IMediator m in mediators.ToArray()) {
				m.HandleNotification(name, body);
			}
		}
	}
}

namespace IceEngine.Core {
	public static class IceEngineCore {
		public static MonoBehaviour behaviour;

		/// <summary>Keeps the behaviour that runs the level load.</summary>
		public static void InitBehaviour(MonoBehaviour b) { behaviour = b; }
	}
}

namespace IceEngine.Utils {
	public static class AsyncUtil {
		public static AsyncOperation async;

		/// <summary>Drops the mediators of the level being left and starts loading the next.</summary>
		public static void AsyncLoadLevel(string level) {
			Patterns.Facade.Instance.mediators.Clear();
			async = Application.LoadLevelAsync(level);
		}
	}

	public static class TimeUtil {
		/// <summary>Minutes and seconds, "mm:ss".</summary>
		public static string FormatMilliSecondsToString(int ms) {
			return string.Format("{0:00}:{1:00}", ms / 60000, ms / 1000 % 60);
		}
	}
}

/// <summary>Calls onTick every given seconds, the given times, then onDone.</summary>
public class IceTimer : MonoBehaviour {
	static IceTimer host;

	public static void Start(float seconds, int times, Action onTick, Action onDone) {
		if (!host) {
			GameObject go = new GameObject("IceTimer");
			go.hideFlags = HideFlags.HideInHierarchy;
			DontDestroyOnLoad(go);
			host = go.AddComponent<IceTimer>();
		}
		host.StartCoroutine(Run(seconds, times, onTick, onDone));
	}

	static IEnumerator Run(float seconds, int times, Action onTick, Action onDone) {
		for (int i = 0; i < times; i++) {
			yield return new WaitForSeconds(seconds);
			if (onTick != null) onTick();
		}
		if (onDone != null) onDone();
	}
}
