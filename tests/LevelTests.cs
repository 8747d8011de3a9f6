/*
 * Plays the level through the host's text commands and reads the results back from the screen
 * text. Object lines give a name, a pixel point from the top left, z and a texture; GUI lines give
 * labels and buttons with their rectangles; a sounds line lists clips. Each test rebuilds the game
 * with Host.Start and prefs kept in memory. It reaches the level with Play or Begin, then waits in
 * steps of whole frames and checks positions, labels and PlayerPrefs. At, Distance and Screens do
 * the parsing and sampling that the tests share.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The level, driven through the example's commands.
public class LevelTests {
	/// <summary>
	/// A second on the first scenes, a tap at 240,205 on the menu, then six frames to reach the
	/// level; Begin's tap at the centre ends the Touch To Start wait.
	/// </summary>
	const string Play = "wait 1\ntap 240 205\nwait 0.1";
	const string Begin = Play + "\ntap 240 400";

	static string Do (string commands) { return MenuTests.Do(commands); }

	/// <summary>
	/// Null prefs keep scores in memory, so no test reads or writes the file.
	/// </summary>
	static string Start (string commands, bool editor = false, bool muted = false) {
		Host.Start(editor, muted, null);
		return Do(commands);
	}

	// The last screen point (from the top left) and z of the named object on the screen text.
	static (int x, int y, string z) At (string screen, string name) {
		// Last, because one string can hold several screens; the match throws when the name is not
		// shown. "Ninja mesh 240,560 z0 ninjaRight" gives (240, 560, "0").
		Match m = Regex.Matches(screen, "^" + name + @" (-?\d+),(-?\d+) z(\S+)", RegexOptions.Multiline).Last();
		return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), m.Groups[3].Value);
	}

	/// <summary>
	/// The distance is the number label the HUD draws at 20,8.
	/// </summary>
	static int Distance (string screen) { return int.Parse(Regex.Matches(screen, "label \"(\\d+)\" 20,8").Last().Groups[1].Value); }

	// The screens of n steps of the given seconds each.
	static string[] Screens (int n, string seconds) {
		// At "0.0167" each step is one frame, so 240 steps cover four seconds.
		return Enumerable.Range(0, n).Select(i => Do("wait " + seconds + "\nscreen")).ToArray();
	}

	// Taps where the enemy is shown now.
	static void TapEnemy () {
		var enemy = At(Do("screen"), "Enemy mesh");
		Do("tap " + enemy.x + " " + enemy.y);
	}

	[Fact]
	public void FirstTapStartsTheRunWithAJump () {
		string waiting = Start(Play + "\nwait 1\nscreen");
		Assert.Contains("Touch To Start", waiting);
		Assert.Equal(0, Distance(waiting));
		string started = Do("tap 240 400\nwait 0.3\nscreen");
		Assert.DoesNotContain("Touch To Start", started);
		Assert.True(Distance(started) > 2);
	}

	[Fact]
	public void NinjaBouncesOnPlatformsThatBreakDriftAndGoBelowTheScreen () {
		Start(Play);
		int[] drift = Screens(240, "0.0167").Select(s => At(s, "Platform 3").x).ToArray();
		Assert.InRange(drift.Max(), 381, 390);
		Assert.True(drift.Last() < drift.Max() && drift[30] > drift[0]);
		string[] climb = new[] { Do("tap 240 400\nwait 0.1\nscreen") }.Concat(Screens(120, "0.0167")).ToArray();
		Assert.Equal("1", At(climb[0], "Platform 1").z);
		Assert.Equal("0", At(climb[30], "Platform 1").z);
		Assert.Contains("jump", string.Concat(climb));
		int broken = climb.ToList().FindIndex(s => !s.Contains("Platform 2 "));
		Assert.InRange(At(climb[broken - 1], "Platform 2").y, 0, 800);
		Assert.All(climb.Where(s => s.Contains("Platform 0 ")), s => Assert.InRange(At(s, "Platform 0").y, 0, 880));
		Assert.DoesNotContain("Platform 0 ", climb.Last());
	}

	[Fact]
	public void PlatformStaysLandableUntilTheNinjaDropsAUnitBelowItsTrigger () {
		Start(Begin + "\ntilt -0.5");
		string[] fall = Screens(70, "0.0167");
		// Platform 1's trigger is 1.2 units (96 px) above it; it goes back to z 1 at 0.2 units (16 px).
		var seen = fall.Where(s => s.Contains("Ninja mesh")).Select(s => (dy: At(s, "Ninja mesh").y - At(s, "Platform 1").y, z: At(s, "Platform 1").z)).ToList();
		// Pixel y grows downward and a unit is 80 px, so a dy below -96 puts the mesh above the
		// trigger.
		Assert.Contains(seen, f => f.z == "0" && f.dy < -96);
		Assert.Contains(seen, f => f.z == "0" && f.dy > -30);
		Assert.All(seen.Where(f => f.dy > -14), f => Assert.Equal("1", f.z));
	}

	[Fact]
	public void CameraOnlyRisesTwoUnitsAboveTheNinjaUnderTheTopBar () {
		Start(Begin);
		string[] climb = Screens(60, "0.0167");
		// 560 px is two units below the screen's centre at 400, where the camera holds a rising
		// ninja.
		Assert.All(climb, s => Assert.InRange(At(s, "Ninja mesh").y, 560, 800));
		Assert.Contains(climb, s => At(s, "Ninja mesh").y == 560);
		Assert.True(Distance(climb[59]) > Distance(climb[0]));
		Assert.Contains("texture top 0,0 480x60", climb[59]);
		Assert.Contains("texture musicOn 420,5 40x40", climb[59]);
		Assert.Contains("button \"\" 350,0 60x60", climb[59]);
		Start(Begin + "\ntilt -0.5\nwait 0.55");
		string[] fall = Screens(3, "0.15");
		Assert.True(At(fall[2], "Ninja mesh").y > At(fall[1], "Ninja mesh").y + 20);
		// Platform 1 stays put on screen while the ninja drops, so the camera did not follow down.
		Assert.Equal(At(fall[0], "Platform 1").y, At(fall[2], "Platform 1").y);
	}

	[Fact]
	public void TiltOrKeysSteerTheNinjaUpToTheEdges () {
		Start(Begin + "\ntilt 0.05");
		Assert.Equal(240, At(Do("wait 0.2\nscreen"), "Ninja mesh").x);
		string left = Do("tilt 0.5\nwait 0.2\nscreen");
		Assert.True(At(left, "Ninja mesh").x < 240);
		Assert.Contains("ninjaLeft", left);
		Assert.InRange(At(Do("wait 1\nscreen"), "Ninja mesh").x, 13, 20);
		string right = Do("tilt -0.5\nwait 0.2\nscreen");
		Assert.True(At(right, "Ninja mesh").x > 20);
		Assert.Contains("ninjaRight", right);
		Start(Begin + "\nkey A\nwait 0.2\nscreen", editor: true);
		// 160 px is one unit, 80 px, left of the centre column at 240.
		Assert.Contains("Ninja mesh 160,", Do("screen"));
		Assert.Contains("Ninja mesh 160,", Do("key none\nwait 0.2\nscreen"));
		Assert.Contains("Ninja mesh 240,", Do("key D\nwait 0.2\nscreen"));
	}

	[Fact]
	public void StarsFlyAtMostTwiceASecondAndCountTheEnemyTheyHit () {
		Start(Begin + "\nwait 0.3\ntap 100 100\nwait 0.3");
		Assert.DoesNotContain("star", Do("screen"));
		TapEnemy();
		TapEnemy();
		// The second tap, one frame after the first, throws nothing.
		Assert.Single(Regex.Matches(Do("wait 0.5\nscreen"), "star"));
		Do("wait 0.2\ntap 0 560\nwait 0.1");
		Assert.Contains("Star mesh", Do("screen"));
		Assert.DoesNotContain("Star mesh", Do("wait 1\nscreen"));
		string dead = Do("tilt -0.5\nwait 3\nscreen");
		Assert.Contains("Ninjas Hit: 1", dead);
		Assert.Contains("1 * 10 = 10", dead);
		// The score adds ten per hit to the distance.
		Assert.Contains("Score: " + (Distance(dead) + 10), dead);
	}

	[Fact]
	public void EnemyPatrolsAndKnocksTheNinjaOut () {
		Start(Begin + "\nwait 0.9\ntilt -0.5\nwait 0.3");
		string hit = Do("screen");
		Assert.Contains("z-1", hit);
		Assert.Contains(" dead", hit);
		var before = At(Do("tilt 0.5\ntap 100 100\nwait 0.2\nscreen"), "Ninja mesh");
		string after = Do("wait 0.2\nscreen");
		// Knocked out, the ninja ignores tilt and taps and only falls, silently.
		Assert.Equal(before.x, At(after, "Ninja mesh").x);
		Assert.True(At(after, "Ninja mesh").y > before.y);
		Assert.DoesNotContain("sounds", after);
		int[] patrol = Screens(360, "0.0167").Select(s => At(s, "Enemy mesh").x).ToArray();
		Assert.InRange(patrol.Max(), 430, 433);
		Assert.True(patrol.Min() < patrol.Max() - 20);
	}

	[Fact]
	public void WindPowerLiftsTheNinjaForAboutFourSeconds () {
		string lifted = Start(Begin + "\ntilt 0.5\nwait 0.5\nscreen");
		Assert.DoesNotContain("Power ", lifted);
		Assert.Contains("windLeft", lifted);
		// The lift adds about ten units of distance in one second.
		Assert.InRange(Distance(Do("wait 1\nscreen")) - Distance(lifted), 9, 11);
		Assert.Contains("Wind ", Do("wait 2.5\nscreen"));
		// Shown 4 s after the tilt, gone 0.6 s later.
		Assert.DoesNotContain("Wind ", Do("wait 0.6\nscreen"));
	}

	[Fact]
	public void FallingEndsTheRunAndUpdatesTheTopTen () {
		Host.Start(false, false, null);
		// Seeds S1 to S10 with 21, 19 … 3; a score of 4 pushes out the 3.
		for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("S" + i, 23 - 2 * i);
		string dead = Do(Begin + "\ntilt -0.5\nwait 2\nscreen");
		foreach (string line in new[] { "Distance: 4", "Ninjas Hit: 0", "0 * 10 = 0", "Score: 4", "Best Score: 21" }) Assert.Contains(line, dead);
		Assert.Equal(4, PlayerPrefs.GetInt("Score"));
		Assert.Equal(new[] { 21, 19, 17, 15, 13, 11, 9, 7, 5, 4 }, Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("S" + i)));
		Assert.Contains("Touch To Start", Do("tap 235 395\nwait 0.1\nscreen"));
		Do("tap 240 400\ntilt -0.5\nwait 2\ntap 235 450\nwait 0.1\ntap 240 285\nwait 0.1");
		string scores = Do("screen");
		// Rows are 40 px apart; the table's last two entries are 5 and 4.
		Assert.Contains("label \"5\" -40,420", scores);
		Assert.Contains("label \"4\" -40,460", scores);
	}

	[Fact]
	public void PauseStopsAllUntilResumedAndOffersRetryAndMenu () {
		// 380,30 falls in the pause button at 350,0 60x60.
		Start(Begin + "\nwait 0.3\ntap 380 30\nwait 0.1");
		string paused = Do("screen");
		Assert.Contains("button \"Resume\"", paused);
		Assert.Contains("texture play", paused);
		string still = Do("wait 1\nscreen");
		// While paused, nothing moves over a second of frames.
		Assert.Equal(At(paused, "Ninja mesh"), At(still, "Ninja mesh"));
		Assert.Equal(At(paused, "Platform 3"), At(still, "Platform 3"));
		Assert.NotEqual(At(still, "Platform 3"), At(Do("tap 230 540\nwait 0.5\nscreen"), "Platform 3"));
		// Two taps run two frames: pause, then resume.
		Assert.Contains("texture pause", Do("tap 380 30\ntap 380 30\nwait 0.1\nscreen"));
		Assert.Contains("Touch To Start", Do("tap 380 30\ntap 230 610\nwait 0.1\nscreen"));
		Assert.Contains("button \"Play\"", Do("tap 240 400\ntap 380 30\ntap 230 680\nwait 0.1\nscreen"));
		// Time is running again after the pause was left through the menu.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MutedMusicSilencesEverySoundAndShowsTheMutedIcons () {
		string run = Start("wait 1\nscreen", muted: true);
		Assert.Contains("texture musicOff 430,10", run);
		run += Do("tap 240 205\nwait 0.1\ntap 240 400\nwait 0.6\nscreen");
		Assert.Contains("texture musicOff 420,5", run);
		TapEnemy();
		run += Do("wait 0.5\ntilt -0.5\nwait 3\nscreen");
		Assert.Contains("Ninjas Hit: 1", run);
		// The concatenated run shows no sounds line at all, from the menu through the enemy hit
		// and the fall.
		Assert.DoesNotContain("sounds", run);
	}
}
