/*
 * Tests the boot sequence and main menu by restarting the host and feeding it text commands (wait
 * seconds, tap x y, screen), then matching the printed screen dump or checking engine objects and
 * stored prefs. Each test calls Host.Start before its commands, and parallel runs are disabled
 * because Host, Engine and PlayerPrefs state is shared.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boot, main menu and its windows, driven through the example's commands.
public class MenuTests {
	// Runs the commands, one a line, and returns what they print.
	public static string Do (string commands) { return string.Concat(commands.Split('\n').Select(Host.Do)); }

	[Fact]
	public void BootSeedsMissingScoresKeepsStoredOnesAndSpawnsMusicOnce () {
		string prefs = Path.GetTempFileName();
		// Only S3 is stored, so boot must seed the other slots with 0 and keep 42.
		File.WriteAllText(prefs, "S3=42\n");
		Host.Start(false, false, prefs);
		// The Play button is absent after 0.25 seconds but present by 0.35.
		Assert.DoesNotContain("button \"Play\"", Do("wait 0.25\nscreen"));
		Assert.Contains("button \"Play\"", Do("wait 0.1\nscreen"));
		Do("wait 1");
		// Exactly one music clone may exist after a second of running.
		Assert.Single(Engine.objects, o => o.name == "_Musik(Clone)");
		// Booting again on the same prefs file checks that seeded and stored scores persist.
		Host.Start(false, false, prefs);
		string scores = Do("wait 0.5\ntap 240 285\nwait 0.1\nscreen");
		Assert.Contains("label \"0\" -40,100", scores);
		Assert.Contains("label \"42\" -40,180", scores);
		Assert.Contains("label \"0\" -40,460", scores);
	}

	[Fact]
	public void MainMenuShowsItsButtonsPlaysAndExits () {
		Host.Start(false, false, null);
		string menu = Do("wait 0.5\nscreen");
		Assert.Matches("label \".+\" 0,40 480x100", menu);
		Assert.Contains("button \"How to Play\" 90,330", menu);
		Assert.Contains("texture musicOn 430,10", menu);
		Assert.Contains("sounds: tune", menu);
		Assert.Contains("Touch To Start", Do("tap 240 205\nwait 0.1\nscreen"));
		Host.Start(false, false, null);
		Do("wait 0.5\ntap 240 525");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HighScoreResetAsksAndOnlyYesClears () {
		Host.Start(false, false, null);
		PlayerPrefs.SetInt("S1", 30);
		string scores = Do("wait 0.5\ntap 240 285\nwait 0.1\nscreen");
		Assert.Contains("label \"1.\" 40,100", scores);
		Assert.Contains("label \"30\" -40,100", scores);
		Assert.Contains("Are you sure", Do("tap 240 615\nwait 0.1\nscreen"));
		// A tap at x 310 dismisses the prompt and keeps the score; the x 180 tap below clears it.
		scores = Do("tap 310 615\nwait 0.1\nscreen");
		Assert.DoesNotContain("Are you sure", scores);
		Assert.Contains("label \"30\" -40,100", scores);
		scores = Do("tap 240 615\nwait 0.1\ntap 180 615\nwait 0.1\nscreen");
		Assert.Contains("label \"0\" -40,100", scores);
		Assert.Equal(0, PlayerPrefs.GetInt("S1"));
		Assert.Contains("button \"Play\"", Do("tap 240 680\nwait 0.1\nscreen"));
	}

	[Theory]
	[InlineData(365, "Touch the screen to shoot.")]
	[InlineData(445, "Copyright Â© 2012")]
	public void HelpAndAboutOpenAndGoBack (int y, string text) {
		Host.Start(false, false, null);
		// The y coordinate picks which menu button opens the window.
		string window = Do("wait 0.5\ntap 240 " + y + "\nwait 0.1\nscreen");
		Assert.Contains(text, window);
		Assert.DoesNotContain("button \"Play\"", window);
		Assert.Contains("button \"Play\"", Do("tap 240 675\nwait 0.1\nscreen"));
	}
}
