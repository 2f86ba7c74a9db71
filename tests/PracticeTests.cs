/*
 * Drives the practice menu and track through scripted Game runs, checking that Play loads the
 * track scene, Quit sets the engine's quit flag, and the timer counts whole seconds.
 */
using UnityEngine;
using Xunit;

public class PracticeTests
{
	[Fact]
	public void PlayLoadsTheNextSceneAndQuitQuits()
	{
		using Game game = new Game("PracticeMenu");
		Assert.Contains("scene: PracticeTrack", game.Run("click Play", "frames 1"));
		using Game again = new Game("PracticeMenu");
		Assert.Contains("QUIT!", again.Run("click Quit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TimerRunsFromStartToFinishInWholeSeconds()
	{
		using Game game = new Game("PracticeMenu");
		game.Run("click Play", "frames 1", "enter StartCollider Car_Body(Clone)", "frames 34");
		Assert.Equal("3", Game.Text("Timer"));
		// After the finish trigger the timer stays at 3 for 20 more frames, even when a different
		// object enters the start collider.
		game.Run("enter FinishCollider Car_Body(Clone)", "enter StartCollider Other(Clone)", "frames 20");
		Assert.Equal("3", Game.Text("Timer"));
	}
}
