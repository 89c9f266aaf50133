/*
 * Checks game events between waves and the slot machine that sells a modifier. `Progression`
 * builds an event table with one event, available from wave 1, drawn with a given probability. The
 * first test records round lengths across five waves. The second checks the machine's price, its
 * warning when parts run short, and an attack event that turns a unit on for a while.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 14: game events and the slot machine.
public class GameEventTests : Part1Scene
{
	static GameEventProgression Progression(float probability, AbstractGameEvent e) => With(ScriptableObject.CreateInstance<GameEventProgression>(),
		"eventProbability", probability, "events", new[] { new GameEventProgression.EventFromWave { gameEvent = e, fromWave = 1 } });

	// After a won wave (not wave 1, and more than minWavesBetweenEvents after the last) an event is drawn; it
	// runs through the next wave and is cleaned up when that is won.
	[Fact]
	public void EventsSpacedRunUntilWon()
	{
		RAGameManager gm = Game(1f);
		Live<GameEventManager>();
		// The event doubles the day length, so a wave it covers lasts 2 s instead of 1.
		Live<GameEventChooser>("gameEventProgression", Progression(1f, Set(ScriptableObject.CreateInstance<DayDurationChangeEvent>(), "changeFactor", 2f)));
		Host.Frame();
		var lengths = new List<float>();
		for (int wave = 1; wave <= 5; wave++)
		{
			gm.StartNextWave();
			lengths.Add(gm.RoundLengthInSeconds);
			Host.RunFor(gm.RoundLengthInSeconds + 0.1f);
		}
		// Wave 3 is doubled by an event drawn after wave 2. Wave 4 is back to 1 after the cleanup
		// and spacing, and wave 5 is doubled again.
		Assert.Equal(new[] { 1f, 1f, 2f, 1f, 2f }, lengths);
	}

	[Fact]
	public void SlotMachinePriceDrawAndWarning()
	{
		RAGameManager gm = Game(4f);
		Live<GameEventManager>();
		GameObject units = Off("Attackers", typeof(BaseAttackUnitSpecifier)), unit = Make("Unit", typeof(BaseAttackable));
		unit.transform.SetParent(units.transform);
		units.SetActive(true);
		GameObject machine = Off("Machine", typeof(ModifierSlotMachine), typeof(SlotmachineUi), typeof(Animator));
		// Probability 0 for the machine's table; the attack event is still what the machine plays.
		Set(machine.GetComponent<ModifierSlotMachine>(), "possibleEvents", Progression(0f, ScriptableObject.CreateInstance<BaseAttackEvent>()));
		var ui = machine.GetComponent<SlotmachineUi>();
		foreach (string f in "logo screenContent warningScreen".Split()) Set(ui, f, Make(f));
		foreach (string f in "failSound winSound spinSound".Split()) Set(ui, f, Sound());
		With(ui, "currentModifierText", Live<Text>(), "screen", Live<Image>(), "screenHighlight", Live<Image>(), "slotmachineButton", Live<Button>(), "pricesTexts", new[] { Live<Text>() });
		machine.SetActive(true);
		var slot = machine.GetComponent<ModifierSlotMachine>();
		GameObject warning = Get<GameObject>(ui, "warningScreen");
		Button lever = Get<Button>(ui, "slotmachineButton");
		Host.Frame();
		gm.StartNextWave();
		// Starting the wave turns the attacker unit off.
		Assert.False(unit.activeSelf);

		Parts.AddAmount(5);
		slot.Play();
		// 5 parts is not enough: the warning shows, the lever is disabled and nothing is spent.
		Assert.Equal((true, false, 5f), (warning.activeSelf, lever.interactable, Parts.Amount));
		Host.RunFor(2.2f);
		Assert.Equal((false, true), (warning.activeSelf, lever.interactable));
		Parts.AddAmount(25);
		slot.Play();
		slot.Play();
		// From 30 parts the two taps spend only 10; the unit is on and the price now reads 20.
		Assert.Equal((20f, 20L, true), (Parts.Amount, slot.CurrentPrice, unit.activeSelf));
		ui.ShowSlotmachine();
		Host.RunFor(0.6f);
		Assert.Equal("20", Get<Text[]>(ui, "pricesTexts")[0].text);
		Host.RunFor(1.5f);
		// 1.5 s later the attack has ended and the unit is off again.
		Assert.False(unit.activeSelf);
	}
}
