using UnityEngine;
using System;

/// <summary>
/// Gives back one hook per CentralConstants.hookInterval seconds up to CentralConstants.maxHooks,
/// also while the game is closed: the timer's start is saved as UTC ticks.
/// </summary>
public class HookTimerManager {

	static HookTimerManager instance;

	long intervalTicks = TimeSpan.TicksPerSecond * CentralConstants.hookInterval;

	public static HookTimerManager Instance () {
		if (instance == null) {
			instance = new HookTimerManager ();
		}
		return instance;
	}

	// Called at launch after LoadFromFile: credits the hooks earned while away.
	public void initHookTimeManager () {
		syncHook ();
	}

	public void decreaseHook () {
		syncHook ();
		if (CentralVariables.hooksLeft > 0) {
			CentralVariables.hooksLeft--;
		}
		if (CentralVariables.hooksLeft < CentralConstants.maxHooks && CentralVariables.hookTimerStart == 0) {
			CentralVariables.hookTimerStart = DateTime.UtcNow.Ticks;
		}
		CentralVariables.SaveToFile ();
	}

	/// <summary>
	/// Credits the whole intervals gone by; the start moves on by them, so a part-run interval is
	/// kept. At or above the cap the timer stops.
	/// </summary>
	public void syncHook () {
		if (CentralVariables.hookTimerStart != 0 && CentralVariables.hooksLeft < CentralConstants.maxHooks) {
			long earned = (DateTime.UtcNow.Ticks - CentralVariables.hookTimerStart) / intervalTicks;
			CentralVariables.hooksLeft += (int)Math.Min (earned, CentralConstants.maxHooks - CentralVariables.hooksLeft);
			CentralVariables.hookTimerStart += earned * intervalTicks;
		}
		if (CentralVariables.hooksLeft >= CentralConstants.maxHooks) {
			CentralVariables.hookTimerStart = 0;
		}
	}

	// "mm:ss" to the next hook, or empty when none is coming.
	public string leftHookTime () {
		syncHook ();
		if (CentralVariables.hookTimerStart == 0) {
			return string.Empty;
		}
		TimeSpan left = TimeSpan.FromTicks (CentralVariables.hookTimerStart + intervalTicks - DateTime.UtcNow.Ticks);
		return string.Format ("{0:00}:{1:00}", left.Minutes, left.Seconds);
	}
}
