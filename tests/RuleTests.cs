/*
 * Runs GameOverDialog outside any scene after Engine.Reset, stepping frames by hand and counting
 * its star drawings and Audio_Star events. The assembly attribute turns off xUnit's parallel runs,
 * because all tests share the static Engine, GUI and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RuleTests {
	public RuleTests () {
		Engine.Reset ();
	}

	[Fact]
	public void StarsAreRevealedEveryHalfSecondWithASoundOnlyForTheStarsGained () {
		GameOverDialog dialog = new GameOverDialog ();
		int sounds = 0;
		dialog.Audio_Star += () => sounds++;
		dialog.Show (1, 2);
		dialog.Update ();
		dialog.OnGUI ();
		Assert.Equal (0, sounds);
		Assert.DoesNotContain (Engine.Drawn, d => d.name == "Game Over/texture_star1");

		for (int i = 0; i < 60; i++) {
			Engine.Frame ();
			dialog.Update ();
		}
		Engine.Drawn.Clear ();
		dialog.OnGUI ();
		Assert.Equal (2, sounds);
		Assert.Equal (2, Engine.Drawn.Count (d => d.name == "Game Over/texture_star1"));
		Assert.Equal (4, Engine.Drawn.Count (d => d.name == "Game Over/texture_star2"));
	}
}
