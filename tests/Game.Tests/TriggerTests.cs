/*
 * Checks the trigger and action system: actions react only to signals carrying their own id,
 * deactivation on either side stops signals, a filtering action passes a limited number of signals
 * under a new id, and timed triggers and the Timer count time down. Most tests build a bare
 * GameObject through Thing, add a trigger, and attach CountAction components whose counters record
 * what arrived.
 */
using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class TriggerTests
{
	// an action that counts the signals it carries out
	class CountAction : AbstractAction
	{
		/// <summary>
		/// on and off count the signals carried out, which lets a test compare totals.
		/// </summary>
		public int on, off;
		protected override void DoTriggerOn() { on++; }
		protected override void DoTriggerOff() { off++; }
	}

	static GameObject Thing()
	{
		// A fresh save folder is set up for each object, so no saved state is shared between
		// tests.
		Host.Game.Setup(Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N")));
		return new GameObject("Thing");
	}

	static CountAction Count(GameObject go, int id)
	{
		CountAction action = go.AddComponent<CountAction>();
		action.triggerID = id;
		return action;
	}

	[Fact]
	public void AClickOnACaveButtonRunsItsActionUnlessItsTriggerIsDeactivated()
	{
		Play.Start("Map");
		// CaveButton3's trigger is deactivated, so the click leaves the map loaded, while
		// CaveButton1 loads the cave.
		Play.Do("wait 0.2", "click Map/CaveButton3");
		Assert.Equal("Map", Engine.LoadedLevel);
		Play.Do("click Map/CaveButton1");
		Assert.Equal("Cave", Engine.LoadedLevel);
	}

	[Fact]
	public void ActionsRunOnlyForTheirOwnIdAndNotWhenTheyOrTheTriggerAreDeactivated()
	{
		GameObject go = Thing();
		ManualTrigger trigger = go.AddComponent<ManualTrigger>();
		trigger.triggerID = 1;
		CountAction mine = Count(go, 1), other = Count(go, 2);
		trigger.SendTriggerOnManually();
		trigger.SendTriggerOffManually();
		// mine receives one on and one off signal, while other, which listens on id 2, gets
		// nothing.
		Assert.Equal((1, 1, 0), (mine.on, mine.off, other.on));

		mine.deactivated = true;
		trigger.SendTriggerOnManually();
		// A deactivated action ignores both the trigger's signal and a direct manual call.
		mine.TriggerOnManually();
		Assert.Equal(1, mine.on);
		mine.deactivated = false;
		// With the action active again, a deactivated trigger sends nothing.
		trigger.deactivated = true;
		trigger.SendTriggerOnManually();
		Assert.Equal(1, mine.on);
	}

	[Fact]
	public void ATransformingActionPassesSignalsOnUnderItsOutgoingId()
	{
		GameObject go = Thing();
		ManualTrigger trigger = go.AddComponent<ManualTrigger>();
		trigger.triggerID = 1;
		FirstXSignalsFilterTriggerAction filter = go.AddComponent<FirstXSignalsFilterTriggerAction>();
		filter.triggerID = 1;
		filter.outgoingTriggerID = 2;
		filter.numberOfOnSignalsToPass = 2;
		CountAction end = Count(go, 2);
		// Three on signals reach the filter on id 1, and only the first two are passed on to id 2.
		for (int i = 0; i < 3; i++)
			trigger.SendTriggerOnManually();
		Assert.Equal(2, end.on);
	}

	[Fact]
	public void ATimedTriggerFiresAfterItsTimeThenStopsWhenAutoOff()
	{
		GameObject go = Thing();
		// The object stays inactive while its components are added and configured, so the timer
		// begins only once it is activated.
		go.active = false;
		TimedTrigger timed = go.AddComponent<TimedTrigger>();
		timed.triggerID = 3;
		timed.timeToTriggerMax = 1f;
		CountAction action = Count(go, 3);
		go.active = true;
		// After 0.9 seconds the trigger has not fired. At 1.1 seconds it has fired once, and 3
		// more seconds bring no second firing.
		Engine.Step(0.9f);
		Assert.Equal(0, action.on);
		Engine.Step(0.2f);
		Assert.Equal(1, action.on);
		Engine.Step(3f);
		Assert.Equal(1, action.on);
	}

	[Fact]
	public void TheTimerCountsDownRepeatsOrStopsAndKeepsItsRemainingTime()
	{
		int fired = 0;
		Timer timer = new Timer();
		timer.TimeIsUpEvent += () => fired++;
		timer.Time = 2f;
		timer.Active = true;
		timer.Update(0.5f);
		Assert.Equal(1.5f, timer.RemainingTime, 3);
		timer.Update(1.5f);
		// When the timer runs out it fires, stays active and reloads the full 2 seconds. With
		// AutoOff set, the next expiry switches it off.
		Assert.Equal((1, true, 2f), (fired, timer.Active, timer.RemainingTime));
		timer.AutoOff = true;
		timer.Update(2f);
		Assert.Equal((2, false), (fired, timer.Active));

		timer.LoadRemainingTime(0.5f);
		// Remapping keeps the fraction of time left: 0.5 of 2 seconds becomes 0.5 × 4 / 2 = 1
		// second of 4.
		timer.RemapTime(4f);
		Assert.Equal(1f, timer.RemainingTime, 3);
		// Setting Time resets the remaining time to the new full value.
		timer.Time = 3f;
		Assert.Equal(3f, timer.RemainingTime, 3);
	}
}
