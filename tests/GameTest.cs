using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test owns its state: the game's static state back to a new player's, a fresh save folder,
/// and the game launched anew through the example's start.
/// </summary>
public abstract class GameTest : IDisposable {

	protected const float Frame = 1f / 30f;
	protected readonly string saveDir = Path.Combine (Path.GetTempPath (), "crab-test-" + Guid.NewGuid ().ToString ("N"));

	protected GameTest () {
		// Runs CentralVariables' field initializers again, as a fresh process would.
		DynamicMethod reset = new DynamicMethod ("reset", null, Type.EmptyTypes, typeof(CentralVariables).Module, true);
		ILGenerator il = reset.GetILGenerator ();
		il.Emit (OpCodes.Call, typeof(CentralVariables).TypeInitializer);
		il.Emit (OpCodes.Ret);
		((Action)reset.CreateDelegate (typeof(Action))) ();
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_FAILED;
		AndroidBilling.answerPaid = false;
		UnityEngine.Random.seed = 7;
	}

	public void Dispose () {
		EngineHost.Reset ();
		if (Directory.Exists (saveDir)) {
			Directory.Delete (saveDir, true);
		}
	}

	/// <summary>Launches the game (the first scene, then the menu) with the state set so far.</summary>
	protected void Launch () {
		Runner.Boot (saveDir);
	}

	/// <summary>A named captain at this level, launched and taken into the round from the level map.</summary>
	protected void PlayLevel (int level) {
		CentralVariables.captainName = "Mara";
		CentralVariables.currentLevel = level;
		Launch ();
		Cmd ("click Level" + (level + 1) + " loadGameplayWithLevelNumber " + level);
	}

	protected static void Cmd (params string[] lines) {
		foreach (string line in lines) {
			Runner.Run (line);
		}
	}

	protected static void Wait (float seconds) {
		Runner.Run ("wait " + seconds.ToString (System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>What the action printed: the stand-ins print ads, Social, billing and addresses.</summary>
	protected static string Capture (Action act) {
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			act ();
		} finally {
			Console.SetOut (old);
		}
		return log.ToString ();
	}

	protected static GameObject Go (string name) {
		return Runner.Find (name);
	}

	protected static bool Shown (string name) {
		return Runner.Find (name) != null;
	}

	protected static string TextOf (string name) {
		return Runner.Find (name).GetComponent<Text> ().text;
	}

	protected static T Find<T> () where T : Component {
		return (T)UnityEngine.Object.FindObjectOfType (typeof(T));
	}

	/// <summary>
	/// Stops the needle at this angle: it is set one frame's swing ahead, then the tap's frame swings
	/// it there, and the throw is scored 0.1 s later.
	/// </summary>
	protected static void Throw (float angle) {
		AW_MeterScript meter = Find<AW_MeterScript> ();
		meter.hook.transform.localRotation = Quaternion.Euler (0f, 0f, angle + meter.hookSpeed * Frame * 50f);
		Cmd ("tap 640 300");
		Wait (0.2f);
	}
}
