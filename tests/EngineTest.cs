using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty level and keeps what the game logs.
/// </summary>
public abstract class EngineTest {
	StringWriter log = new StringWriter();

	protected EngineTest () {
		Host.Reset();
		UnityEngine.Random.InitState(1);
		Console.SetOut(log);
	}

	protected string Log {
		get { return log.ToString(); }
	}

	protected static GameObject Make (string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>Runs frames of a thirtieth of a second for the given time.</summary>
	protected static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 1 / 30f) {
			Host.Frame(1 / 30f);
		}
	}
}
