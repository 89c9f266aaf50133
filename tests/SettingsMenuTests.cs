/*
 * Covers the settings menu toggle, the language dropdown, instruction pages, the hold button,
 * upgrade mode, and small layout and platform helpers. Each test wires private fields by name.
 * Helpers built inactive are switched on afterwards, so they act on their fields when enabled, and
 * the assertions read the results on the objects they change.
 */
using System;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 25: settings and menus, the language list, and the small UI helpers.</summary>
public class SettingsMenuTests : Part2Scene
{
	/// <summary>
	/// Built inactive so the key prefix is set before the dropdown fills its options.
	/// </summary>
	static Dropdown Languages()
	{
		GameObject list = Off("Languages", typeof(Dropdown), typeof(SetLanguageDropdownExtended));
		With(list.GetComponent<SetLanguageDropdownExtended>(), "languageKeyPrefix", "language/");
		list.SetActive(true);
		return list.GetComponent<Dropdown>();
	}

	[Fact]
	public void SettingsToggleAndNotifyAndChoosingALanguageFromTheTableSwitchesToIt()
	{
		GameObject go = Make("Settings", typeof(Animator), typeof(SettingsMenu));
		var settings = With(go.GetComponent<SettingsMenu>(), "animator", go.GetComponent<Animator>());
		bool? heard = null;
		settings.OnOpenStateChanged += open => heard = open;
		settings.Toggle();
		Assert.True(settings.IsOpen && go.GetComponent<Animator>().GetBool("open") && heard == true);
		settings.Toggle();
		Assert.False(settings.IsOpen || go.GetComponent<Animator>().GetBool("open") || heard != false);

		// With English current, the list shows English and Deutsch with index 0 selected. Choosing
		// index 1 switches to German, so year_x becomes "Jahr {0}".
		LocalizationManager.CurrentLanguage = "English";
		Dropdown languages = Languages();
		Assert.Equal(new[] { "English", "Deutsch" }, languages.options.Select(o => o.text));
		Assert.Equal(0, languages.value);
		languages.value = 1;
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("Jahr {0}", Loca.Get("year_x"));
	}

	[Fact]
	public void ALanguageIndexOutOfTheListFallsBackToTheFirstLanguage()
	{
		LocalizationManager.CurrentLanguage = "German";
		Dropdown languages = Languages();
		Assert.Equal(1, languages.value);
		// An index of -1 is outside the list, so the dropdown falls back to index 0 and English.
		languages.onValueChanged.Invoke(-1);
		Assert.Equal(0, languages.value);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
	}

	[Fact]
	public void InstructionPagesStepOneAtATimeWithinTheirRange()
	{
		GameObject[] pages = { new GameObject("Page 1"), new GameObject("Page 2") };
		Button next = New<Button>("Next"), previous = New<Button>("Previous");
		var panel = With(New<InstructionsPanel>("Instructions"),
			"pages", pages, "nextButton", next, "previousButton", previous);
		Host.Frame();
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf && next.interactable && !previous.interactable);
		// With two pages, Next is disabled on the last page and Previous on the first.
		panel.NextPage();
		Assert.True(!pages[0].activeSelf && pages[1].activeSelf && !next.interactable && previous.interactable);
		panel.PrevoiusPage();
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf);
	}

	[Fact]
	public void AHeldButtonFiresAfterItsHoldTimeAndLettingGoResetsIt()
	{
		int fired = 0;
		var action = new UnityEvent();
		action.AddListener(() => fired++);
		Image progress = New<Image>("Progress");
		var hold = With(New<HoldButton>("Hold"), "progressImage", progress, "buttonAction", action);
		hold.StartPressing();
		// The progress fill counts down from 1 and reads about 0.75 after 0.25 s, so the hold
		// takes about 1 s. Stopping resets the fill to 0 and the action never fires. A full 1.1 s
		// hold fires it once.
		Host.RunFor(0.25f);
		Assert.Equal(0.75f, progress.fillAmount, 1);
		hold.StopPressing();
		Assert.Equal(0f, progress.fillAmount);
		Host.RunFor(1f);
		Assert.Equal(0, fired);
		hold.StartPressing();
		Host.RunFor(1.1f);
		Assert.Equal(1, fired);
	}

	[Fact]
	public void UpgradeModeShowsTheUpgradeScreenAndMovesTheCameraToTheBase()
	{
		Make("Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		Transform baseView = new GameObject("Base view").transform, mapView = new GameObject("Map view").transform;
		baseView.position = new Vector3(4, 2, 0);
		var zoom = With(New<ZoomToBase>("Zoom"), "baseView", baseView, "mapView", mapView);
		RectTransform Screen(string name) => Make(name, typeof(RectTransform)).GetComponent<RectTransform>();
		RectTransform upgrade = Screen("Upgrade"), hud = Screen("Hud");
		var ui = With(New<UIFacade>("UI"), "upgradeTransform", upgrade, "hudTransform", hud,
			"crateTransform", Screen("Crates"), "nightTransform", Screen("Night"));
		var mode = With(New<UpgradeModeActivator>("Upgrade mode"), "camera", zoom, "ui", ui);
		// Upgrade mode is on once the test starts running. After 0.6 s the upgrade screen shows,
		// the HUD is hidden, and the camera sits over the base at its own z of -10.
		Host.RunFor(0.6f);
		Assert.True(mode.UpgradeModeEnabled && upgrade.gameObject.activeSelf && !hud.gameObject.activeSelf);
		Near(new Vector3(4, 2, -10), Camera.main.transform.position);
		// Disabling hides the upgrade screen and brings the camera back to the map view at the
		// origin.
		mode.DisableUpgradeMode();
		Host.RunFor(0.6f);
		Assert.False(mode.UpgradeModeEnabled || upgrade.gameObject.activeSelf);
		Near(new Vector3(0, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void LayoutHelpersSetWhatTheySay()
	{
		GameObject group = Off("Toggles");
		// The inactive first toggle is skipped, so First is the one turned on. Disabling the group
		// turns it off again.
		Child(group, "Hidden", typeof(Toggle)).SetActive(false);
		Toggle first = Child(group, "First", typeof(Toggle)).GetComponent<Toggle>(), second = Child(group, "Second", typeof(Toggle)).GetComponent<Toggle>();
		group.AddComponent<SelectFirstAvailableToggleOnEnable>();
		group.SetActive(true);
		Assert.True(first.isOn && !second.isOn);
		group.SetActive(false);
		Assert.False(first.isOn);

		GameObject mobile = Off("Panel", typeof(RectTransform), typeof(SetRectransformMobile));
		With(mobile.GetComponent<SetRectransformMobile>(), "width", 300f, "height", 80f, "pivot", new Vector2(0, 1), "minAnchor", Vector2.zero, "maxAnchor", Vector2.one);
		mobile.SetActive(true);
		var rect = mobile.GetComponent<RectTransform>();
		Assert.True(rect.sizeDelta == new Vector2(300, 80) && rect.pivot == new Vector2(0, 1) && rect.anchorMax == Vector2.one);

		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 5, 0);
		GameObject hand = Off("Hand", typeof(RectTransform), typeof(PointingHand));
		// The hand sits at the target plus the offset, (10, 5) + (1, 2) = (11, 7). It is turned 90
		// degrees and has no parent.
		With(hand.GetComponent<PointingHand>(), "target", target, "angle", 90f, "offset", new Vector2(1, 2));
		hand.SetActive(true);
		Near(new Vector3(11, 7, 0), hand.transform.position);
		Assert.Equal(90f, hand.transform.eulerAngles.z, 2);
		Assert.Null(hand.transform.parent);

		GameObject pulse = Off("Highlight", typeof(Image), typeof(HighlightButtonAnimation));
		Set(pulse.GetComponent<HighlightButtonAnimation>(), "endColor", Color.red).gameObject.SetActive(true);
		Host.RunFor(0.25f);
		pulse.SetActive(false);
		pulse.SetActive(true); // enabled again mid-pulse: the pulse starts over from the button's own colour
		Host.RunFor(1f);
		// One second after the restart the scale has reached 1.1 and the colour is the end red.
		Near(Vector3.one * 1.1f, pulse.transform.localScale);
		Color red = pulse.GetComponent<Image>().color;
		Near(new Vector3(1, 0, 0), new Vector3(red.r, red.g, red.b));

		// DestroyRequirement is a private nested enum, so values are built with Enum.ToObject.
		// Requirement 1 is destroyed on the test platform and requirement 0 is kept.
		Type requirement = typeof(PlatformDepentantDestroy).GetNestedType("DestroyRequirement", BindingFlags.NonPublic);
		GameObject MobileOnly(int value) => With(Off("Platform " + value, typeof(PlatformDepentantDestroy)).GetComponent<PlatformDepentantDestroy>(),
			"destroyRequirement", Enum.ToObject(requirement, value)).gameObject;
		GameObject mobileOnly = MobileOnly(1), everywhere = MobileOnly(0);
		mobileOnly.SetActive(true);
		everywhere.SetActive(true);
		GameObject scaled = Make("Canvas", typeof(CanvasScaler), typeof(CanvasScalerAdjuster));
		Host.Frame();
		Assert.True(mobileOnly == null && everywhere != null);
		// After one frame the adjuster has removed itself, and the CanvasScaler it works on is
		// left in place.
		Assert.True(scaled.GetComponent<CanvasScalerAdjuster>() == null && scaled.GetComponent<CanvasScaler>() != null);
	}
}
