/*
 * Checks the game's rules through its own classes, in two ways: some tests script a whole session
 * with GameRun.Play and read the state printed by "show", and others build the modes, the AI, the
 * accuracy calculator and the collision sound script directly on new GameObjects. The helpers at
 * the end make the two player buttons and the five tagged slot lines that the mode constructors
 * and the accuracy checks take. Random results are judged by the extremes of many draws, and the
 * miss test fixes the seed so its draws repeat.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, through the game's own classes.
/// </summary>
public class RuleTests {

	[Fact]
	public void ClockShowsFourMinutesOneFrameIntoTheGame() {
		// Starts the Tutorial from the mode menu and waits 4.04 seconds, after which the printed
		// clock is expected to read 4:00.
		string output = GameRun.Play(GameRun.ToModeMenu, "key 1", "wait 0.1", "click Tutorial", "wait 4.04", "show");
		Assert.Contains("Time \"4:00\"", GameRun.Shows(output)[0]);
	}

	[Fact]
	public void HowToShowsASeenTutorialAgain() {
		// Escape and Back leave the tutorial seen, so HowTo and then Play must still show the
		// Toddlers tutorial image.
		string output = GameRun.Play(GameRun.ToModeMenu, "key 1", "wait 0.1", "click Tutorial", "key Escape", "click Back", "wait 0.2",
			"click HowTo", "wait 0.1", "click Play", "wait 0.1", "show");
		Assert.Contains("Tutorial image Toddlers tutorial", GameRun.Shows(output)[0]);
	}

	[Fact]
	public void MissesLandClearOfAHoopAtNegativeX() {
		Vector3 hoop = new Vector3(-4, 3, 0);
		Vector3 origin = new Vector3(-2, 0, 0);
		AccuracyCalculator calculator = new AccuracyCalculator(new Vector3[] { hoop }, new Vector3[] { hoop }, new float[] { 1.2f, 1.6f });
		UnityEngine.Random.seed = 1;
		double nearest = double.MaxValue;
		for (int i = 0; i < 500; i++) {
			Vector3 speed = calculator.calculateActualThrowSpeed(0, origin, 0, 2);
			// Where the ball falls back through the hoop's height.
			double g = Physics.gravity.magnitude;
			// Takes the larger root of origin.y + vy·t − g·t²/2 = hoop.y, which is the ball coming
			// down through the hoop's height; for vy = 10, g = 9.81 and a rise of 3, t = (10 +
			// √41.14) / 9.81 ≈ 1.67 s.
			double time = (speed.y + Math.Sqrt(speed.y * speed.y - 2 * g * (hoop.y - origin.y))) / g;
			nearest = Math.Min(nearest, Math.Abs(origin.x + speed.x * time - hoop.x));
		}
		// Even the closest of the 500 seeded throws must miss the hoop's x by about 0.35 to 0.4.
		Assert.InRange(nearest, 0.349, 0.4);
	}

	[Fact]
	public void AiDelayRangeMovesByTheAdaptionOnce() {
		AiSimulator ai = HardAi(new KidsGameMode(1, Buttons()));
		// After two AI throws, the smallest and largest of 2000 drawn delays must sit near 2.1 and
		// 4.1.
		ai.onThrow(Controller_Script.aiPlayer);
		ai.onThrow(Controller_Script.aiPlayer);
		float shortest = float.MaxValue;
		float longest = 0;
		for (int i = 0; i < 2000; i++) {
			float delay = Delay(ai);
			shortest = Math.Min(shortest, delay);
			longest = Math.Max(longest, delay);
		}
		Assert.InRange(shortest, 2.099f, 2.11f);
		Assert.InRange(longest, 4.09f, 4.101f);
	}

	[Fact]
	public void EarlyClicksHurryTheAiOnlyInModesThatPenalizeThem() {
		AiSimulator kids = HardAi(new KidsGameMode(1, Buttons()));
		// Kids does not penalize early clicks, so its delay stays in the usual 2 to 4 range.
		kids.onEarlyClick();
		Assert.InRange(Delay(kids), 2, 4);
		AiSimulator teen = HardAi(new TeenGameMode(1, Buttons()));
		teen.onEarlyClick();
		// In Teen only the next delay is hurried to 0.2 to 0.4, and the draw after it returns to 2
		// to 4.
		Assert.InRange(Delay(teen), 0.2f, 0.4f);
		Assert.InRange(Delay(teen), 2, 4);
	}

	[Fact]
	public void EachModeAppliesItsHitChances() {
		GameObject[] slots = Slots();
		GameModeSimulator[] modes = { new ToddlersGameMode(1, Buttons()), new KidsGameMode(1, Buttons()), new TeenGameMode(1, Buttons()), new ProGameModeNew(1, Buttons()) };
		// Each row gives one mode's chances by slot for player 0, and player 1 reads the same row
		// reversed: in Kids, slot 0 is 0.6 for player 0 and 1 for player 1.
		float[][] chances = { new float[] { 1, 1, 1, 1, 1 }, new float[] { 0.6f, 0.7f, 0.8f, 0.9f, 1 }, new float[] { 0.3f, 0.45f, 0.6f, 0.75f, 0.9f }, new float[] { 0, 0.2f, 0.4f, 0.6f, 0.8f } };
		for (int m = 0; m < modes.Length; m++) {
			for (int s = 0; s < slots.Length; s++) {
				Assert.Equal(chances[m][s], modes[m].getThrowAccuracy(0, slots[s]), 4);
				Assert.Equal(chances[m][4 - s], modes[m].getThrowAccuracy(1, slots[s]), 4);
			}
		}
		Assert.Equal(new bool[] { false, false, true, true }, Array.ConvertAll(modes, mode => mode.DoesPenalizeEarlyClick()));
	}

	[Fact]
	public void PinballExcludesOneSlotUntilTheThrow() {
		GameObject[] slots = Slots();
		PinballGameMode pinball = new PinballGameMode(1, Buttons());
		// onReady must hide exactly one slot's renderer, and the test finds the excluded slot that
		// way.
		pinball.onReady(slots[2]);
		GameObject excluded = Array.Find(slots, slot => !slot.renderer.enabled);
		Assert.Single(slots, slot => !slot.renderer.enabled);
		Assert.Equal(0, pinball.getThrowAccuracy(0, excluded));
		GameObject other = excluded == slots[0] ? slots[1] : slots[0];
		// Slots that are not excluded get 0.8 minus 0.1 per unit of slot distance.
		Assert.Equal(0.8f - 0.1f * GameModeSimulator.getSlotDistance(0, other), pinball.getThrowAccuracy(0, other), 4);
		// onThrow shows every slot again, and the excluded slot gets a nonzero chance back.
		pinball.onThrow(slots[2]);
		Assert.All(slots, slot => Assert.True(slot.renderer.enabled));
		Assert.NotEqual(0, pinball.getThrowAccuracy(0, excluded));
	}

	[Fact]
	public void ModesShowAndHearOnlyTheirHumanPlayersButtons() {
		GameObject[] buttons = Buttons();
		GameObject slot = Slots()[0];
		Clickable own = buttons[0].GetComponent<Clickable>();
		Clickable other = buttons[1].GetComponent<Clickable>();
		KidsGameMode solo = new KidsGameMode(1, buttons);
		// With one human player, only player 0's button is active, and a throw counts only when
		// the click is on that player's own button.
		Assert.Equal(new bool[] { true, false }, new bool[] { buttons[0].activeSelf, buttons[1].activeSelf });
		Assert.True(solo.getDoesThrow(0, slot, own));
		Assert.False(solo.getDoesThrow(0, slot, other));
		Assert.False(solo.getDoesThrow(1, slot, other));
		KidsGameMode pvp = new KidsGameMode(2, buttons);
		Assert.True(buttons[1].activeSelf);
		Assert.True(pvp.getDoesThrow(1, slot, other));
		Assert.False(pvp.getDoesThrow(1, slot, own));
	}

	[Fact]
	public void CollisionSoundsGrowWithSpeedAndTriggersPlayAtFullVolume() {
		CollisionSoundScript sounds = new GameObject("Ball").AddComponent<CollisionSoundScript>();
		sounds.minCollisionVelocity = 1;
		sounds.velocityForMaxVolume = 10;
		sounds.clips = new AudioClip[] { new AudioClip("board", 0.1f) };
		sounds.colliderNames = new string[] { "Board" };
		GameObject board = new GameObject("Board");
		board.tag = "Board";
		AudioListener.volume = 1;
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		// With a minimum of 1 and full volume at 10, a speed of 5 prints 0.25, 0.5 prints nothing
		// and 20 is capped at 1.00; the trigger then plays at 1.00.
		foreach (float speed in new float[] { 5, 0.5f, 20 }) {
			Collision collision = new Collision();
			collision.gameObject = board;
			collision.relativeVelocity = new Vector3(0, -speed, 0);
			sounds.OnCollisionEnter(collision);
		}
		sounds.OnTriggerEnter(board.AddComponent<BoxCollider>());
		Console.SetOut(console);
		Assert.Equal("sound: board, volume 0.25\nsound: board, volume 1.00\nsound: board, volume 1.00\n", printed.ToString());
	}

	private static AiSimulator HardAi(GameModeSimulator mode) {
		Controller_Script.instance = new GameObject("Game Controller").AddComponent<Controller_Script>();
		return new AiSimulator(2, mode);
	}

	/// <summary>
	/// A new delay drawn as when the ball gets ready.
	/// </summary>
	private static float Delay(AiSimulator ai) {
		ai.resetTimeSinceReady();
		// Reads the private nextThrowTime by reflection, so renaming that field breaks this
		// helper.
		return (float)typeof(AiSimulator).GetField("nextThrowTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai);
	}

	private static GameObject[] Buttons() {
		GameObject[] buttons = { new GameObject("Player 0 Button"), new GameObject("Player 1 Button") };
		foreach (GameObject button in buttons) {
			button.AddComponent<GameButtonScript>();
		}
		return buttons;
	}

	private static GameObject[] Slots() {
		GameObject container = new GameObject("Slots");
		GameObject[] slots = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Each slot is named and tagged SlotLine1 to SlotLine5 under one container, and gets a
			// Renderer so that Pinball can hide it.
			slots[i] = new GameObject("SlotLine" + (i + 1));
			slots[i].tag = "SlotLine" + (i + 1);
			slots[i].AddComponent<Renderer>();
			slots[i].transform.parent = container.transform;
		}
		return slots;
	}
}
