/*
 * Checks the free-roam demo scene through the console host. Each test clicks FreeRoam in the menu
 * and runs one frame so that DemoCarController0 is loaded. It then feeds frames, key releases or
 * gizmo requests and inspects either the engine's objects or the printed output. Count tallies
 * printed gizmo lines of one shape, so tests can pin both exact lines and totals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeRoamTests
{
	/// <summary>
	/// A requested load takes effect only at the end of a frame, so one frame must run before the
	/// scene name is printed. The assertion stops a test early if the menu never reached the scene.
	/// </summary>
	static Game FreeRoam()
	{
		Game game = new Game();
		Assert.Contains("scene: DemoCarController0", game.Run("click FreeRoam", "frames 1"));
		return game;
	}

	static int Count(string output, string shape)
	{
		// The match includes the trailing space after the shape. "sphere" therefore counts only
		// solid spheres, while wire spheres, which print as "gizmo wire sphere", are counted by
		// "wire".
		return output.Split('\n').Count(line => line.StartsWith("gizmo " + shape + " "));
	}

	[Fact]
	public void ReleasingRReloadsTheScene()
	{
		using Game game = FreeRoam();
		// The reference is taken before the reload so the test can later see it compare equal to
		// null once the scene's objects are destroyed.
		GameObject rotating = Game.Object("AutoRotate");
		// Input.Release makes GetKeyUp true only during the next frame, so the reload cannot
		// happen within these commands.
		game.Run("frames 10", "key R");
		Assert.Equal(40, rotating.transform.eulerAngles.y, 2);
		// The single frame sees the key release, and the load it requests takes effect at that
		// frame's end.
		Assert.Contains("scene: DemoCarController0", game.Run("frames 1"));
		Assert.True(rotating == null);
		// The object built for the new scene starts unrotated, so no rotation carries over from
		// the old one.
		Assert.Equal(0, Game.Object("AutoRotate").transform.eulerAngles.y);
	}

	[Fact]
	public void WaypointGizmosMarkEachPointAndJoinThemIntoALoop()
	{
		using Game game = FreeRoam();
		string output = game.Run("gizmos Waypoints");
		Assert.Equal(4, Count(output, "sphere"));
		Assert.Equal(4, Count(output, "wire"));
		// Only the first sphere and line carry their full colour, cyan at 0.3 alpha and opaque
		// green; the later lines are matched by their endpoints alone.
		Assert.Contains("gizmo sphere at (0.00, 0.00, 100.00) radius 2 RGBA(0.000, 1.000, 1.000, 0.300)", output);
		Assert.Contains("gizmo line (0.00, 0.00, 100.00) to (100.00, 0.00, 100.00) RGBA(0.000, 1.000, 0.000, 1.000)", output);
		Assert.Contains("gizmo line (100.00, 0.00, 100.00) to (100.00, 0.00, 0.00)", output);
		Assert.Contains("gizmo line (100.00, 0.00, 0.00) to (0.00, 0.00, 0.00)", output);
		Assert.Equal(5, Count(output, "line"));
	}

	[Fact]
	public void BrakeZoneGizmosAreRedCubesPlacedByTheirZones()
	{
		using Game game = FreeRoam();
		string output = game.Run("gizmos BrakeZones");
		// The size is printed untransformed, while the turn comes from Gizmos.matrix's rotation,
		// so the 90 degree yaw on the second cube is the zone's own.
		Assert.Contains("gizmo cube at (0.00, 0.00, 100.00) size (10.00, 5.00, 20.00) turned (0.00, 0.00, 0.00) RGBA(1.000, 0.000, 0.000, 0.250)", output);
		Assert.Contains("gizmo cube at (100.00, 0.00, 100.00) size (10.00, 5.00, 30.00) turned (0.00, 90.00, 0.00)", output);
	}

	[Fact]
	public void EffectsEndWhenTheirParticlesAndChildrenAreGone()
	{
		using Game game = FreeRoam();
		// At 25 frames the explosion still shows and the smoke is hidden; within ten more frames
		// both Explosion and Effects have left the engine's object list.
		game.Run("frames 25");
		Assert.True(Game.Shown("Explosion"));
		Assert.False(Game.Shown("Smoke"));
		game.Run("frames 10");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Explosion" || o.name == "Effects");

		GameObject smoke = Game.Object("Smoke");
		// Reactivated by hand, the smoke stays active through 15 frames and is switched off by 25,
		// rather than leaving the list.
		smoke.SetActive(true);
		game.Run("frames 15");
		Assert.True(smoke.activeSelf);
		game.Run("frames 10");
		Assert.False(smoke.activeSelf);
	}

	[Fact]
	public void RandomDirectionAndOrbitingCamera()
	{
		using Game game = FreeRoam();
		Vector3 turned = Game.Object("RandomDir").transform.eulerAngles;
		// Only yaw is random: x and z stay 0 and y lies in [0, 360).
		Assert.True(turned.x == 0 && turned.z == 0 && turned.y >= 0 && turned.y < 360);
		game.Run("frames 10");
		Transform camera = Game.Object("DemoCamera").transform;
		// Ten frames leave the camera 10 units from the y axis at 30 degrees: 10·sin 30 = 5 and
		// 10·cos 30 ≈ 8.66. This matches (0, 5, -10) turned 30 degrees about the y axis through
		// the origin.
		Assert.Equal("(-5.00, 5.00, -8.66)", camera.position.ToString());
		Assert.Equal(30, camera.eulerAngles.y, 2);
	}

	[Fact]
	public void ThreadFixHoldsEmissionOneFrame()
	{
		using Game game = FreeRoam();
		ParticleSystem[] systems = Game.Object("ThreadFix").GetComponentsInChildren<ParticleSystem>();
		// Right after the load, emission is off on the parent and child systems; one frame later
		// it is on and both print that they play.
		Assert.All(systems, system => Assert.False(system.enableEmission));
		string output = game.Run("frames 1");
		Assert.All(systems, system => Assert.True(system.enableEmission));
		Assert.Contains("particles: ThreadFix plays", output);
		Assert.Contains("particles: ThreadFixChild plays", output);
	}
}
