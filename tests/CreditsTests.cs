/*
 * Checks the credits sequence: the camera moves to each credited character with its zoom and turn,
 * and the scene returns to normal afterwards. `Credit` places a character at a given x, and
 * `Facing` compares camera directions. The test puts credits into the manager's private array and
 * starts them, expecting about 3 s per credit. It then skips and checks that the HUD, zoom,
 * rotation and position are restored.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 27: the credits.</summary>
public class CreditsTests : Part2Scene
{
	/// <summary>
	/// The character stands at y 1, which the camera position check later expects.
	/// </summary>
	static GameCredit Credit(string name, float x, float zoom, float angle, params string[] lines)
	{
		Transform character = new GameObject(name).transform;
		character.position = new Vector3(x, 1, 0);
		return new GameCredit { PersonName = name, Credits = lines, InGameCharacter = character, FocusZoom = zoom, FocusRotation = angle };
	}

	/// <summary>
	/// Compares the rotated right vectors rather than the quaternions, so equal turns written
	/// differently still match.
	/// </summary>
	static void Facing(float angle, Transform camera) =>
		Near(Quaternion.Euler(0, 0, angle) * Vector3.right, camera.rotation * Vector3.right);

	[Fact]
	public void CreditsFollowEachCharacterWithItsZoomAndTurnAndFinishRestoresTheCamera()
	{
		Transform camera = Make("Camera", typeof(Camera), typeof(ProCamera2D)).transform;
		camera.position = new Vector3(0, 0, -10);
		GameCredit[] credits = { Credit("Ada", 8, 2, 30, "Code", "Art"), Credit("Bo", -8, 3, 60, "Sound") };
		Text name = New<Text>("Name"), first = New<Text>("Line 1"),
			second = New<Text>("Line 2");
		With(New<CreditDisplay>("Display"), "NameField", name,
			"imageField", New<Image>("Image"), "creditFields", new[] { first, second });
		GameObject hud = new GameObject("Hud"), panel = new GameObject("Credits panel");
		var manager = With(New<CreditsManager>("Credits"), "originTarget", new GameObject("Origin").transform,
			"thingsToHide", new[] { hud }, "thingsToShow", new[] { panel });
		// The manager's one list of credits, found by its type.
		typeof(CreditsManager).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Single(f => f.FieldType == typeof(GameCredit[])).SetValue(manager, credits);
		Host.Frame();
		Assert.True(hud.activeSelf && !panel.activeSelf);

		manager.InitiateCredits();
		Assert.True(!hud.activeSelf && panel.activeSelf);
		// The order of the credits is not assumed: each pass finds the credit whose name is on
		// screen and removes it, so both must appear exactly once.
		for (int i = 0; i < 2; i++)
		{
			Host.RunFor(1f);
			GameCredit shown = credits.Single(c => c.PersonName == name.text);
			credits = credits.Where(c => c != shown).ToArray();
			// Zoom is compared to three decimal places.
			Assert.Equal(shown.FocusZoom, Camera.main.orthographicSize, 3);
			Facing(shown.FocusRotation, camera);
			// The camera takes the character's x and y 1, and keeps its z of -10.
			Near(new Vector3(shown.InGameCharacter.position.x, 1, -10), camera.position);
			Assert.Equal(shown.Credits[0], first.text);
			// Only Ada has a second line, so the second text is active for her and hidden for Bo.
			Assert.Equal(shown.Credits.Length > 1, second.gameObject.activeSelf);
			Host.RunFor(2f);
		}

		New<CreditsSkipButton>("Skip").Skip();
		Host.RunFor(0.6f);
		Assert.True(hud.activeSelf && !panel.activeSelf);
		// After skipping, the zoom is back to 5, the rotation to 0 and the camera to (0, 0, -10).
		Assert.Equal(5f, Camera.main.orthographicSize, 3);
		Facing(0, camera);
		Near(new Vector3(0, 0, -10), camera.position);
	}
}
