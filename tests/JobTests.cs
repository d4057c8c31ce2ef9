/*
 * These are xUnit tests that drive the example host with the same command strings it reads from
 * standard input. They check the returned state text, GUI.drawn, the scripts' statics and the
 * printed sound lines. Each test gets a fresh instance, whose constructor resets the statics that
 * survive between tests, redirects Console output into a buffer and rebuilds the scene at 960 by
 * 640 at time zero. Most tests first wait 3.5 seconds so the countdown is over before they act.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts and the stand-in keep state in statics.
public class JobTests {

	/// <summary>
	/// After the constructor redirects Console here, this buffer holds the "sound" lines that
	/// AudioSource.PlayClipAtPoint prints.
	/// </summary>
	StringWriter sounds = new StringWriter();

	public JobTests () {
		// build leaves these statics alone, so they are reset here before it runs.
		Porte.currentDoor = 1;
		Explosion.collisionCount = 0;
		PlanePlayerControls.finished = false;
		Input.acceleration = Vector3.zero;
		Console.SetOut(sounds);
		Host.build(960, 640);
	}

	static string drawn { get { return string.Join("\n", GUI.drawn); } }
	static Vector3 velocity { get { return ((Rigidbody) Host.plane.GetComponent(typeof(Rigidbody))).velocity; } }

	/// <summary>
	/// The countdown shows 3, 2 and 1 at 0.5, 1.5 and 2.5 seconds and the chrono at 3.5, so 3.5
	/// seconds, or 175 frames, starts play.
	/// </summary>
	static void pastCountdown () { Host.command("wait 3.5"); }

	[Fact]
	public void tiltTurnsLeansAndPitchesThePlaneAndTheEngineFollowsIt () {
		pastCountdown();
		Host.command("tilt 0.4 -0.5 0");
		Host.command("wait 0.2");
		Quaternion q = Host.plane.transform.rotation;
		Assert.True(q.x > 0 && q.y > 0 && q.z < 0, "pitched down, turned right, leant: " + q);
		Vector3 before = velocity;
		Host.command("wait 0.02");
		Vector3 push = new Vector3(velocity.x - before.x, velocity.y - before.y, velocity.z - before.z);
		Assert.True(push.x > 0 && push.y < 0 && push.z > 0, "along the new heading: " + push);
		// A thrust of length 300 applied for one frame adds 300 × 0.02 = 6 to the velocity,
		// checked to 3 decimal places.
		Assert.Equal(300 * 0.02f, (float) Math.Sqrt(push.x * push.x + push.y * push.y + push.z * push.z), 3);
	}

	[Fact]
	public void doorsInOrderRunTheChronoToTheFinish () {
		pastCountdown();
		Host.command("enter Porte 1");
		Assert.Equal("sound soundEnd", sounds.ToString().Trim());
		Assert.DoesNotContain("\"0.00\"", drawn);
		Host.command("enter Porte 2");
		Assert.EndsWith("sound soundPorte", sounds.ToString().Trim());
		string heard = sounds.ToString();
		// An out-of-order door leaves currentDoor at 3 and plays no sound.
		Host.command("enter Porte 5");
		Assert.Equal(3, Porte.currentDoor);
		Assert.Equal(heard, sounds.ToString());
		for (int door = 3; door <= 24; door++) Host.command("enter Porte " + door);
		Assert.True(PlanePlayerControls.finished);
		Assert.EndsWith("sound soundEnd", sounds.ToString().Trim());
		Assert.Matches("label \"Finished in : [0-9.]+ sec\"", drawn);
		Assert.Contains("button \"Restart\"", drawn);
		Assert.DoesNotContain("button \"\"", drawn);
		// The first drawn line is the chrono. It is unchanged a second later, so it stopped at the
		// finish.
		string chrono = GUI.drawn[0];
		Host.command("wait 1");
		Assert.Equal(chrono, GUI.drawn[0]);
	}

	[Fact]
	public void onlyTheCurrentDoorIsHighlighted () {
		// Before any door, only Porte 1 is highlighted. Entering it moves the highlight to Porte 2
		// alone.
		Assert.Contains("highlight: Porte 1, appeared", Host.command("wait 0.1"));
		Assert.Contains("highlight: Porte 2, appeared", Host.command("enter Porte 1"));
	}

	[Fact]
	public void aCrashStopsThePlaneAndExplodesOnce () {
		pastCountdown();
		string state = Host.command("enter Water");
		Assert.Equal(Vector3.zero, velocity);
		Assert.Contains("wings hidden", state);
		Assert.Contains("label \"Game Over\"", drawn);
		Assert.Contains("button \"Restart\"", drawn);
		Assert.Equal("sound soundCrash", sounds.ToString().Trim());
		// After both crashes there is exactly one clone and one crash sound.
		Assert.Contains("appeared: Explosion(Clone)\n", Host.command("enter volcan 1"));
		Assert.Equal("sound soundCrash", sounds.ToString().Trim());
	}

	[Fact]
	public void restartResetsTheGameAndCountsDown () {
		pastCountdown();
		Host.command("tilt 0.4 -0.5 0");
		Host.command("enter Porte 1");
		Host.command("wait 0.5");
		Host.command("enter Water");
		Host.command("tilt 0 0 0");
		// On the 960 by 640 screen, a tap at (900, 600) falls on the Restart button.
		Host.command("tap 900 600");
		Assert.Equal(Vector3.zero, Host.plane.transform.position);
		Assert.Equal(new Quaternion(0, 0, 0, 1), Host.plane.transform.rotation);
		Assert.Equal(1, Porte.currentDoor);
		Assert.Equal(0, Explosion.collisionCount);
		foreach (string count in new[] { "3", "2", "1" }) {
			Host.command("wait " + (count == "3" ? 0.5 : 1));
			Assert.Contains("label \"Start in " + count + " ...\"", drawn);
			Assert.Equal(Vector3.zero, velocity);
		}
		Host.command("wait 1");
		Assert.Contains("label \"0.00\"", drawn);
		Assert.Equal(new Quaternion(0, 0, 0, 1), Host.plane.transform.rotation);
		// after the finish the plane is still flying when Restart is tapped
		for (int door = 1; door <= 24; door++) Host.command("enter Porte " + door);
		Host.command("tap 900 600");
		// At 2.9 seconds the countdown is still running, so the plane stays where Restart put it.
		Host.command("wait 2.9");
		Assert.Equal(Vector3.zero, Host.plane.transform.position);
	}

	[Fact]
	public void theBoostButtonTogglesTheSpeedBoost () {
		pastCountdown();
		// A tap at (20, 600) hits the boost button, which toggles forwardForce between 30 and 40.
		Host.command("tap 20 600");
		Assert.Equal(40f, Host.controls.forwardForce);
		Assert.True(Host.controls.AileDroite.active && Host.controls.AileGauche.active);
		Assert.Equal("SpeedBoostOn", Host.controls.gSkin.button.normal.background.name);
		Host.command("tap 20 600");
		Assert.Equal(30f, Host.controls.forwardForce);
		Assert.False(Host.controls.AileDroite.active || Host.controls.AileGauche.active);
		Assert.Equal("SpeedBoostOff", Host.controls.gSkin.button.normal.background.name);
	}

	[Fact]
	public void theFpsCounterShowsTheFramesOfTheLastSecond () {
		// frames 1 to 51 run before the counter's second is used up
		Host.command("wait 1.1");
		Assert.Contains("label \"FPS : 51\"", drawn);
	}

	[Theory]
	[InlineData(960, 640, "BiggerChronoText", "BigChronoText", "BigGameOverText", "BigfontButton")]
	[InlineData(480, 320, "BigChronoText", "SmallChronoText", "SmallGameOverText", "SmallfontButton")]
	public void theScreenSizePicksTheStyles (int width, int height, string countdown, string chrono, string gameOver, string font) {
		// This rebuild replaces the constructor's 960 by 640 scene with the theory's size. The
		// expected strings are the field names the host gave the styles.
		Host.build(width, height);
		Host.command("wait 0.5");
		Assert.Contains("\"Start in 3 ...\" " + countdown, drawn);
		pastCountdown();
		Assert.Contains("\"0.00\" " + chrono, drawn);
		Host.command("enter Water");
		Assert.Contains("\"Game Over\" " + gameOver, drawn);
		Assert.Equal(font, GUI.skin.font.name);
	}
}
