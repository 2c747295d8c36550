/*
 * xUnit tests drive a fresh Scene through Do commands and check the printed screen, Console output
 * and PlayerPrefs. Play runs commands, and Times builds repeated ones. Printed filters captured
 * lines, and Ball finds the ball in play. Scores in the expectations follow a pattern: a catch
 * adds 100 times the multiplier and raises it by one, and each tenth kick levels up and restores
 * lives.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of ../shared/JOBS.md played through the example's scene, as a player reaches it.
public class Jobs {
	/// <summary>
	/// Field initializers run before the constructor body, so the scene's first frame runs before
	/// PlayerPrefs is cleared and output is redirected.
	/// </summary>
	private Scene scene = new Scene();
	private StringWriter log = new StringWriter();

	public Jobs () {
		PlayerPrefs.DeleteAll();
		// Captures Debug.Log lines such as "sound …", "force …" and activity calls for Printed.
		Console.SetOut(log);
	}

	// Runs the commands (several to a string where they are split by new lines) and gives the last screen.
	private string Play (params string[] commands) {
		string screen = null;
		// Splitting on new lines lets Times output count as several commands.
		foreach (var command in commands.SelectMany(c => c.Split('\n'))) screen = scene.Do(command);
		return screen;
	}

	private static string Times (int n, string command) {
		return string.Join("\n", Enumerable.Repeat(command, n));
	}

	/// <summary>
	/// Matching lines in the order they were printed.
	/// </summary>
	private string[] Printed (string start) {
		return log.ToString().Split('\n').Where(l => l.StartsWith(start)).ToArray();
	}

	/// <summary>
	/// The first active Ball object; a catch or parry replaces it, so call again after each.
	/// </summary>
	private static GameObject Ball () {
		return GameObject.FindGameObjectWithTag("Ball");
	}

	[Fact]
	public void PlayStartsTheFirstLevel () {
		// The current and best labels stay empty until a game ends.
		Assert.StartsWith("PLAYING | lv 1 score 0 x1 current  best  | lives 5", Play("PlayOnclick"));
		Assert.Equal(new[] { "sound Whistle" }, Printed("sound"));
	}

	[Fact]
	public void KickComesAfterTheRunUp () {
		// 45 frames is still short of the kick; four more frames bring it.
		Play("PlayOnclick", "wait 1.4");
		Assert.Equal(new[] { "sound Whistle" }, Printed("sound"));
		Play("wait 0.1");
		var ball = Ball().GetComponent<Animator>();
		Assert.Equal(new[] { "sound Whistle", "sound Kick" }, Printed("sound"));
		Assert.False(scene.shooter.GetBool("shoot"));
		// Exactly one of the two trajectory flags is set.
		Assert.True(ball.GetBool("straight") ^ ball.GetBool("straight_1"));
		Assert.Equal(scene.gm.speed, ball.speed);
	}

	[Fact]
	public void GlovesFollowTheMouse () {
		Assert.Contains("gloves at (3.51, 2.39, 20.99)", Play("mouse 100 300"));
	}

	[Fact]
	public void CatchScoresAndShowsTheCaughtBall () {
		Play("PlayOnclick", "wait 2");
		var kicked = Ball();
		string screen = Play("hit Catch");
		Assert.Contains("score 100 x2 current  best  | lives 5 | caught ball", screen);
		// One frame of the tween: 500 - 15.625.
		Assert.Contains("CAUGHT (0, 484.38, 0)", screen);
		Assert.Contains("sound CatchBall", Printed("sound"));
		// The caught ball is replaced by a new one at startPos.
		Assert.NotSame(kicked, Ball());
		Assert.Equal(scene.gm.startPos.transform.position, Ball().transform.position);
		Assert.Contains("| gloves at", Play("wait 1"));
		Assert.Contains("CAUGHT (0, 500, 0)", Play("wait 1"));
	}

	[Fact]
	public void ParryPushesTheBallBackThenScores () {
		Play("PlayOnclick", "wait 2");
		var kicked = Ball();
		Play("hit Hand");
		Assert.Equal(new[] { "force (0, 320, -25)" }, Printed("force"));
		Assert.DoesNotContain("sound SaveBall", Printed("sound"));
		// 468.75 is two frames of travel down from 500.
		Assert.Contains("SAVED (0, 468.75, 0)", Play("wait 0.5"));
		Assert.Contains("sound SaveBall", Printed("sound"));
		Assert.Contains("score 100 x1", Play("wait 1"));
		Assert.NotSame(kicked, Ball());
	}

	[Fact]
	public void DeflectionsPushTheBallAway () {
		// Ground between hits lets each deflection register; a deflected ball ignores touches
		// until then.
		Play("PlayOnclick", "wait 2", "hit Left_Hand", "hit Ground", "hit Right_Hand", "hit Ground", "hit UpMiss");
		Assert.Equal(new[] { "force (70, 400, 50)", "force (-70, 400, 50)", "force (0, 420, 80)" }, Printed("force"));
	}

	[Fact]
	public void MissBreaksTheWallAndCostsALife () {
		var broken = GameObject.FindGameObjectWithTag("Broken").transform;
		string screen = Play("PlayOnclick", "wait 2", "hit Wall");
		Assert.Contains("x1 current  best  | lives 4", screen);
		Assert.Contains("moving True | SAVED (0, 500, 0) CAUGHT (0, 500, 0) MISS (0, 484.38, 0)", screen);
		Assert.Contains("sound LoseBall", Printed("sound"));
		// The broken wall jumps to the start position for a second, then returns.
		Assert.Equal(scene.gm.startPos.transform.position, broken.position);
		Assert.Contains("moving False", Play("wait 1"));
		Assert.Equal("(-23.81, 2.36, 22.56)", broken.position.ToString());
	}

	[Fact]
	public void TenthKickLevelsUp () {
		// After the wall, eight catches give 100 × (1 + … + 8) = 3600 with the multiplier at 9.
		Assert.Contains("lv 1 score 3600 x9 current  best  | lives 4", Play("PlayOnclick", "hit Wall", Times(8, "hit Catch")));
		// The tenth kick adds 900, for 4500, and a new level restores the lost life.
		Assert.StartsWith("PLAYING lvUp | lv 2 score 4500 x10 current  best  | lives 5", Play("hit Catch", "wait 0.1"));
		Assert.Equal(1.1f, scene.gm.speed, 5);
		Assert.Equal(3, scene.gm.max);
		Assert.StartsWith("PLAYING | lv 2", Play("wait 2"));
		// Nine catches and a wall make ten kicks: level 3, with lives back to 5 despite the miss.
		Assert.Matches("lv 3 .* lives 5", Play(Times(9, "hit Catch"), "hit Wall", "wait 0.1"));
		Assert.Equal(0, scene.gm.kicknum);
		Assert.NotNull(Ball());
		Assert.Contains("moving False", Play("wait 1"));
	}

	[Fact]
	public void LastMissEndsTheGame () {
		// One catch (100) then five misses, one per life.
		string screen = Play("PlayOnclick", "hit Catch", Times(5, "hit Wall"));
		Assert.StartsWith("GAMEOVER | lv 1 score 100 x1 current 100 best 100", screen);
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
		Assert.Equal(new[] { "currentActivity.gameover(1)" }, Printed("currentActivity"));
	}

	[Fact]
	public void PauseStopsTheTimersUntilContinue () {
		// Pausing sets timeScale to 0, so frames get zero deltaTime and no kick comes during the
		// wait.
		Assert.StartsWith("PAUSE |", Play("PlayOnclick", "wait 1", "PauseOnclick", "wait 5"));
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("sound Kick", Printed("sound"));
		Assert.StartsWith("PLAYING |", Play("ContinueOnclick", "wait 0.5"));
		Assert.Contains("sound Kick", Printed("sound"));
	}

	[Fact]
	public void MenuButtonsAndRetry () {
		Assert.StartsWith("START |", Play("PlayOnclick", "PauseOnclick", "PauseToMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(scene.gm.isPlay);
		Play("PlayOnclick", "hit Catch", Times(5, "hit Wall"));
		// Retry resets score, multiplier and lives but leaves the current and best labels.
		Assert.StartsWith("PLAYING | lv 1 score 0 x1 current 100 best 100 | lives 5", Play("RetryOnclick"));
		Assert.True(scene.gm.isPlay);
		Assert.StartsWith("START |", Play(Times(5, "hit Wall"), "GameoverToMenu"));
	}

	[Fact]
	public void RankSendsTheBestScore () {
		Play("RandOnclick");
		PlayerPrefs.SetInt("Score", 700);
		Play("RandOnclick");
		// Zero before any score is stored, then the stored value.
		Assert.Equal(new[] { "currentActivity.rank(0)", "currentActivity.rank(700)" }, Printed("currentActivity"));
	}

	[Fact]
	public void ExitTellsTheActivity () {
		Play("ExitOnclick");
		Assert.Equal(new[] { "currentActivity.exit(2)" }, Printed("currentActivity"));
	}

	[Fact]
	public void MultiplierGrowsWithCatchesAndFallsBackOnParryOrMiss () {
		Assert.Contains("score 300 x3", Play("PlayOnclick", "hit Catch", "hit Catch"));
		// Two catches made 300 at x3; the parry adds 100 and drops the multiplier to 1.
		Assert.Contains("score 400 x1", Play("hit Hand", "wait 2.5"));
		Assert.Contains("score 500 x2", Play("hit Catch"));
		// A miss keeps the score and only resets the multiplier.
		Assert.Contains("score 500 x1", Play("hit Wall"));
	}

	[Fact]
	public void LevelsComeEveryTenKicksAndTrajectoriesStopAtEight () {
		// Seventy catches make seven level-ups; max reaches 8 and stays there.
		Assert.Contains("lv 8 ", Play("PlayOnclick", Times(70, "hit Catch"), "wait 0.1"));
		Assert.Equal(8, scene.gm.max);
	}

	[Fact]
	public void BestScoreIsKeptUntilBeaten () {
		Play("PlayOnclick", "hit Catch", "hit Catch", Times(5, "hit Wall"));
		// A scoreless game keeps best at 300; then three catches give 100 + 200 + 300 = 600, which
		// beats it.
		Assert.Contains("current 0 best 300", Play("RetryOnclick", Times(5, "hit Wall")));
		Assert.Contains("current 600 best 600", Play("RetryOnclick", Times(3, "hit Catch"), Times(5, "hit Wall")));
		Assert.Equal(600, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void DeflectedBallIgnoresTouchesUntilGround () {
		// The catch after a deflection scores nothing until the ball hits the ground.
		Assert.Contains("score 0 x1", Play("PlayOnclick", "hit Left_Hand", "hit Catch"));
		Assert.Contains("score 100 x2", Play("hit Ground", "hit Catch"));
	}
}
