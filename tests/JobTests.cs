/*
 * Plays whole sessions through GameRun.Play, which runs the program in a process of its own, types
 * the listed commands in order and returns all it printed. Each test then checks that text, or the
 * screen dumps that GameRun.Shows cuts out after each "show" command, indexed in the order the
 * shows were typed. Commands advance time with "wait", press keys and named buttons, and "roll"
 * names a slot line before a throw. Every run starts at the first opening, so most tests prepend
 * GameRun.ToModeMenu or SoloToddlers to get past the splashes, menus and tutorial.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played from the start with typed commands.
/// </summary>
public class JobTests {

	/// <summary>
	/// Reaches the mode menu, starts a game with key 1, which the analytics check below logs as
	/// Mode=TODDLERS, then clicks the tutorial away and waits 4 seconds so that throws are taken.
	/// </summary>
	private static readonly string[] SoloToddlers = { "wait 6.1", "click Play", "wait 0.1", "key 1", "wait 0.1", "click Tutorial", "wait 4" };

	[Fact]
	public void OpeningScreenShowsSplashesOnceThenItsButtons() {
		// The first show comes before any wait, with only Splash 1 up; clicking it brings Splash
		// 2, and 3.1 seconds later the buttons are up. Escape from the mode menu must lead back to
		// them before Exit.
		string output = GameRun.Play("show", "click Splash 1", "show", "wait 3.1", "show",
			"click Credits", "wait 0.1", "show", "click Credits Off", "wait 0.1", "click Like", "wait 0.1",
			"click Play", "wait 0.1", "key Escape", "wait 0.1", "show", "click Exit", "wait 0.1");
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("Splash 1", shows[0]);
		Assert.DoesNotContain("Play", shows[0]);
		Assert.Contains("Splash 2", shows[1]);
		Assert.Contains("Play", shows[2]);
		Assert.Contains("Version \"1.0\"", shows[2]);
		Assert.Contains("Credits Text", shows[3]);
		Assert.DoesNotContain("HowTo", shows[3]);
		Assert.Contains("open URL: https://www.facebook.com/examplestudio", output);
		// Play loads level 1, the level that Restart and Back also lead to for the mode menu.
		Assert.Contains("level 1 loaded", output);
		Assert.Contains("Play", shows[4]);
		Assert.DoesNotContain("Splash", shows[4]);
		// Exit must make "session end" and "quit" the last two printed lines.
		Assert.Matches("session end\nquit\n$", output);
		// A click on the frame after the last splash timed out leaves the buttons up.
		Assert.Contains("Play", GameRun.Shows(GameRun.Play("wait 6.02", "click Splash 2", "show"))[0]);
	}

	[Fact]
	public void ModeMenuCyclesStoresAndStartsModes() {
		// Game Mode < from the first mode must wrap round to Pro, and Opponent > must give AI
		// Hard.
		string output = GameRun.Play(GameRun.ToModeMenu, "click Game Mode <", "wait 0.1", "click Opponent >", "wait 0.1",
			"click Sound Off", "wait 0.1", "show", "key Escape", "wait 0.1", "click Play", "wait 0.1", "show", "key 3");
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("  Pro\n", shows[0]);
		Assert.Contains("  AI Hard\n", shows[0]);
		Assert.Contains("  Sound Off\n", shows[0]);
		Assert.DoesNotContain("Toddlers", shows[0]);
		// Apart from any "volume 1" text, the menu shown after Escape and Play again must equal
		// the first, so mode, opponent and sound choices are kept.
		Assert.Equal(shows[0].Replace("volume 1", ""), shows[1].Replace("volume 1", ""));
		// key 3 starts a game whose event must carry Mode=TEENS and the kept ARTIFICIAL opponent.
		Assert.Contains("Game Started {Mode=TEENS, Time=4, Against=ARTIFICIAL}", output);
	}

	[Fact]
	public void GameStartsWithTutorialOnceAndCountdown() {
		string output = GameRun.Play(GameRun.ToModeMenu, "click Sound Off", "wait 0.1", "click Play", "wait 0.1", "show",
			"click Tutorial", "wait 1.1", "show", "wait 3", "show", "key E", "click Replay", "wait 0.2", "show");
		List<string> shows = GameRun.Shows(output);
		// Sound was turned off in the menu, so the paused game shows volume 0 under the tutorial
		// image.
		Assert.Contains("paused: yes, volume 0", shows[0]);
		Assert.Contains("Tutorial image Toddlers tutorial", shows[0]);
		// 1.1 seconds after the tutorial is clicked the countdown reads 2, no ball exists yet and
		// the scene is dimmed to 0.20; 3 seconds later the ball, lights and player 0's button are
		// up at full lightness.
		Assert.Contains("Countdown \"2\"", shows[1]);
		Assert.DoesNotContain("Ball", shows[1]);
		Assert.Contains("_Lightness 0.20", shows[1]);
		Assert.Contains("Ball", shows[2]);
		Assert.Contains("Lights", shows[2]);
		Assert.Contains("_Lightness 1.00", shows[2]);
		Assert.Contains("Player 0 Button", shows[2]);
		Assert.DoesNotContain("Player 1 Button", shows[2]);
		Assert.Contains("Normal AI Icon", shows[2]);
		// Exactly two beeps and one horn are printed, all at volume 0.00 because sound is off.
		Assert.Equal(2, Regex.Matches(output, "sound: beep, volume 0.00").Count);
		Assert.Contains("sound: horn, volume 0.00", output);
		// After key E and Replay, the new game is already running 0.2 seconds later with no
		// tutorial, so the tutorial is shown once.
		Assert.Contains("paused: no", shows[3]);
		Assert.DoesNotContain("Tutorial", shows[3]);
	}

	[Fact]
	public void ThrowScoresThroughTheHoopAndBallComesBack() {
		// The first show comes 1.7 seconds after the throw, once the ball has scored; one more
		// second fades the +3 label to alpha 0.00. The second throw, from SlotLine5, must add 2,
		// taking the score from 3 to 5.
		string output = GameRun.Play(SoloToddlers, "roll SlotLine1", "wait 0.1", "click Player 0 Button", "wait 1.7", "show",
			"wait 1", "show", "roll SlotLine5", "click Player 0 Button", "wait 2", "show");
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("Score 0 \"3\"", shows[0]);
		Assert.Contains("Scored 0 \"+3\"", shows[0]);
		Assert.Contains("Ball alpha", shows[0]);
		Assert.Contains("Scored 0 \"+3\" alpha 0.00", shows[1]);
		Assert.Contains("Score 0 \"5\"", shows[2]);
		Assert.Contains("sound: scored", output);
	}

	[Fact]
	public void MissScoresNothing() {
		// In Pro, the slot farthest from the thrower's hoop has hit chance 0.
		string output = GameRun.Play(GameRun.ToModeMenu, "key 5", "wait 0.1", "click Tutorial", "wait 4",
			"roll SlotLine1", "click Player 0 Button", "wait 3", "show");
		// The throw sound shows a throw was made even though the score stays 0.
		Assert.Contains("sound: throw", output);
		Assert.Contains("Score 0 \"0\"", GameRun.Shows(output)[0]);
	}

	[Fact]
	public void AiThrowsAfterItsDelay() {
		string output = GameRun.Play(GameRun.ToModeMenu, "click Opponent >", "wait 0.1", "click Play", "wait 0.1",
			"click Tutorial", "wait 4", "roll SlotLine3", "wait 1.9", "show", "wait 2.2", "show");
		// No throw sound may print before the first show, 1.9 seconds after the roll, and one must
		// follow it, so the AI throws later than that.
		Assert.DoesNotContain("sound: throw", output.Substring(0, output.IndexOf("> show")));
		Assert.Contains("Hard AI Icon", GameRun.Shows(output)[1]);
		Assert.Contains("sound: throw", output.Substring(output.IndexOf("> show")));
	}

	[Fact]
	public void TwoPlayersEachThrowWithTheirOwnButton() {
		// Two presses of Opponent < reach the player-versus-player setting, in which each player
		// throws with a button of their own.
		string output = GameRun.Play(GameRun.ToModeMenu, "click Opponent <", "wait 0.1", "click Opponent <", "wait 0.1",
			"click Play", "wait 0.1", "click Tutorial", "wait 4", "show", "roll SlotLine1", "click Player 1 Button", "wait 3",
			"roll SlotLine5", "click Player 0 Button", "wait 3", "show", "key E");
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("Player 1 Button", shows[0]);
		Assert.Contains("PvP Icon", shows[0]);
		// One throw each, from SlotLine1 and SlotLine5, leaves both players at 2.
		Assert.Contains("Score 1 \"2\"", shows[1]);
		Assert.Contains("Score 0 \"2\"", shows[1]);
		// key E ends the game, and the ended event must carry PVP and metric 3=1.
		Assert.Contains("dimension 2=PVP, dimension 3=N/A, metric 3=1", output);
	}

	[Fact]
	public void ClockEndsTheGameAndLikedGamesOpenTheStorePage() {
		List<string> commands = new List<string>(GameRun.ToModeMenu);
		// Two presses of Game Time > lengthen the game: 55 seconds after the throw the clock must
		// read 0:05, and 6 seconds later the game has ended.
		commands.AddRange(new string[] { "click Game Time >", "wait 0.1", "click Game Time >", "wait 0.1", "click Play", "wait 0.1",
			"click Tutorial", "wait 4", "roll SlotLine5", "click Player 0 Button", "wait 55", "show", "wait 6", "show" });
		// Five more games follow, each replayed, scored with one throw and ended with key E.
		for (int i = 0; i < 5; i++) {
			commands.AddRange(new string[] { "click Replay", "wait 4.2", "roll SlotLine5", "click Player 0 Button", "wait 2", "key E" });
		}
		string output = GameRun.Play(commands.ToArray());
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("Time \"0:05\"", shows[0]);
		// Only player 0 wins, with an end score of 2.
		Assert.Contains("Winner 0", shows[1]);
		Assert.DoesNotContain("Winner 1", shows[1]);
		Assert.Contains("End Score 0 \"2\"", shows[1]);
		string clock = output.Substring(output.IndexOf("> roll"));
		// Between the first roll and the end horn exactly five beeps must print.
		Assert.Equal(5, Regex.Matches(clock.Substring(0, clock.IndexOf("end horn")), "sound: beep").Count);
		// Over all six games the store page must open exactly once.
		Assert.Single(Regex.Matches(output, "open URL: market://details\\?id=com.examplestudio.ballgame"));
		// The sixth win is the first that makes the player one who likes the game.
		Assert.Matches("> key E\n[^>]*open URL: market[^>]*$", output);
	}

	[Fact]
	public void EndMenuGoesBackOrReplays() {
		string output = GameRun.Play(SoloToddlers, "key E", "click Replay", "wait 4.1", "key E", "click Back", "wait 0.1");
		// Replay must load level 2 during the next 4.1-second wait, and Back must load level 1
		// during the wait after it.
		Assert.Matches("> click Replay\n[^>]*\n> wait 4.1\nlevel 2 loaded", output);
		Assert.Matches("> click Back\n[^>]*\n> wait 0.1\nlevel 1 loaded", output);
	}

	[Fact]
	public void PauseMenuStopsTheGameAndContinues() {
		// Escape 0.3 seconds into a throw pauses the game; Sound Off and Play resume it silently,
		// Pause then Help shows the tutorial again, and Escape closes it.
		string output = GameRun.Play(SoloToddlers, "roll SlotLine3", "click Player 0 Button", "wait 0.3", "key Escape", "show",
			"wait 1", "show", "click Sound Off", "wait 0.1", "click Play", "wait 0.1", "show", "click Pause", "wait 0.1",
			"click Help", "wait 0.1", "show", "click Tutorial", "key Escape", "show", "key Escape", "click Back", "wait 0.1");
		List<string> shows = GameRun.Shows(output);
		Assert.Contains("paused: yes", shows[0]);
		// A second of waiting while paused must change nothing in the show.
		Assert.Equal(shows[0], shows[1]);
		Assert.Contains("paused: no, volume 0", shows[2]);
		Assert.DoesNotContain("Help", shows[2]);
		Assert.Contains("Tutorial image Toddlers tutorial", shows[3]);
		Assert.Contains("Help", shows[3]);
		Assert.Contains("paused: no", shows[4]);
		Assert.DoesNotContain("Help", shows[4]);
		// The final Escape and Back leave the game for level 0.
		Assert.EndsWith("level 0 loaded\n", output);
	}

	[Fact]
	public void RestartButtonOpensTheModeMenu() {
		// key Restart must load level 1 on that command, with no wait after it.
		Assert.EndsWith("> key Restart\nlevel 1 loaded\n", GameRun.Play(SoloToddlers, "key Restart"));
	}

	[Fact]
	public void GuiRotatorTurnsOnlyWhileNotPaused() {
		string output = GameRun.Play(GameRun.ToModeMenu, "key 1", "wait 1", "show", "click Tutorial", "wait 1.21", "show");
		List<string> shows = GameRun.Shows(output);
		// While the tutorial pauses the game, the Spinner line must end right after its name.
		Assert.Matches("  Spinner\n", shows[0]);
		// After 1.21 unpaused seconds the rotation is (0, 0.7, 0, 0.7), that is sin 45° and cos
		// 45° rounded: a quarter turn around y.
		Assert.Contains("Spinner rotation (0.0, 0.7, 0.0, 0.7)", shows[1]);
	}

	[Fact]
	public void AnalyticsReportsTheSessionScreensAndGames() {
		string output = GameRun.Play(SoloToddlers, "key E", "click Back", "wait 0.1", "key Escape", "key Escape");
		Assert.Contains("Unity Analytics event: Game Started {Mode=TODDLERS, Time=4, Against=ARTIFICIAL}", output);
		Assert.Contains("Unity Analytics event: Game Ended {Mode=TODDLERS, Time=4, Against=ARTIFICIAL, AI=False, Left Score=0, Right Score=0}", output);
		// After key E and Back, the first batch sends six hits in order: session start, three
		// screens, then the started and ended events.
		Assert.Contains("sends 6 hits:\n  session start\n  screen Opening Screen\n  screen Options Screen\n  screen Game Screen\n"
			+ "  event category=Game Stage, action=Started, label=Game Started, dimension 1=TODDLERS, dimension 2=ARTIFICIAL, dimension 3=N/A\n"
			+ "  event category=Game Stage, action=Ended, label=Game Ended, dimension 1=TODDLERS, dimension 2=ARTIFICIAL, dimension 3=N/A, metric 4=1\n", output);
		// The two Escapes go from the mode menu back to the opening screen and then quit, so a
		// batch of three hits, ending the session, must close the output.
		Assert.EndsWith("sends 3 hits:\n  screen Options Screen\n  screen Opening Screen\n  session end\nquit\n", output);
	}
}
