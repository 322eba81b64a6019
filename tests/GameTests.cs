using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md and the rules they rest on, played on the example's scenes.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the shared static state before each
	/// one. Register must come before Start because Load calls into Engine.scenes.
	/// </summary>
	public GameTests() {
		Scenes.Register();
		Engine.Start(1);
	}

	/// <summary>
	/// Single throws when no object has the name or more than one does. Names stay unique because
	/// Load clears the list before it builds a scene.
	/// </summary>
	private static GameObject Find(string name) => Engine.objects.Single(o => o.name == name);
	private static Vector3 At(string name) => Find(name).transform.position;
	private static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);
	private static bool[] Active(params string[] names) => names.Select(n => Find(n).activeSelf).ToArray();
	private static CharacterMotor Motor => Find("Hero1").GetComponent<CharacterMotor>();
	private static string Lives => Find("Lives").GetComponent<GUIText>().text;

	private static void Run(int frames) {
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Only a GUI.Button drawn in the same frame sees the click, since Frame clears it after OnGUI.
	/// </summary>
	private static void Click(string label) {
		Engine.Click(label);
		Run(1);
	}

	[Fact]
	public void MenuExitQuitsAndNewGameLoadsTheLevel() {
		Engine.Start(0);
		Click("Exit");
		Assert.True(Engine.quitAsked);
		Click("New Game");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Find("Hero1").activeSelf);
	}

	[Fact]
	public void HorizontalRunsEasedByItsSquareAndAJumpLandsOnTheGround() {
		Engine.Hold("Horizontal", 0.5f);
		Run(30);
		// 30 frames are 0.5 s of ground acceleration 30, up to 15, which is more than the 2.5
		// needed, so the velocity has settled. 2.5 is 0.5 squared times the default maxSpeed of
		// 10.
		Assert.Equal(2.5f, Motor.velocity.x, 0.001f);
		Assert.True(At("Hero1").x > 0.5f);
		Engine.Hold("Horizontal", 0);
		Engine.Hold("Jump", 1);
		Run(10);
		Assert.True(At("Hero1").y > 1.5f);
		Engine.Hold("Jump", 0);
		Run(60);
		// The ground's top is at 0 + 1/2 = 0.5 and the hero is 1 tall, so its centre comes to rest
		// at 1.
		Assert.Equal(1, At("Hero1").y, 0.001f);
	}

	[Fact]
	public void SlidesDownGroundSteeperThanTheSlopeLimitFasterWithInputAndNotWithSlidingOff() {
		Put("Hero1", -7, 1);
		Run(20);
		Assert.True(At("Hero1").x < -8);
		Assert.Equal(-7.5f, Motor.velocity.x, 0.01f);
		Engine.Hold("Horizontal", -1);
		Run(2);
		// CharacterMotor scales the slide by 1 + Dot(input, along) * speedControl, so full input
		// downhill gives the 1.4 factor expected here.
		Assert.Equal(-7.5f * 1.4f, Motor.velocity.x, 0.01f);

		Engine.Start(1);
		Motor.sliding.enabled = false;
		Put("Hero1", -7, 1);
		Run(20);
		Assert.Equal(-7, At("Hero1").x, 0.001f);
	}

	[Fact]
	public void JumpingOffAMovingPlatformHandsOnItsMotionAsMovementTransferOnJumpSays() {
		foreach (MovementTransferOnJump mode in new[] { MovementTransferOnJump.None, MovementTransferOnJump.InitTransfer, MovementTransferOnJump.PermaTransfer, MovementTransferOnJump.PermaLocked }) {
			Engine.Start(1);
			Motor.movingPlatform = mode;
			Put("Hero1", 7, 1);
			Run(150);
			Assert.Equal(At("Mover").x, At("Hero1").x, 0.1f);
			Engine.Hold("Jump", 1);
			Run(2);
			Engine.Hold("Jump", 0);
			float hero = At("Hero1").x, mover = At("Mover").x;
			// The mover turns back at its end while the character is in the air.
			Run(40);
			// With jumpSpeed 8 and gravity 20 the hero stays aloft 0.8 s, longer than these 42
			// frames. InitTransfer adds the mover's 2 units/s once, and airAcceleration 8 wears
			// that down to zero in 0.25 s, covering 2 × 0.25 / 2 = 0.25. PermaTransfer keeps
			// adding 2/s for all 40 frames. PermaLocked keeps following the mover, and None adds
			// nothing.
			float expected = mode == MovementTransferOnJump.None ? 0
				: mode == MovementTransferOnJump.InitTransfer ? 0.25f
				: mode == MovementTransferOnJump.PermaTransfer ? 2 * 40 / 60f
				: At("Mover").x - mover;
			Assert.Equal(expected, At("Hero1").x - hero, 0.1f);
		}
	}

	[Fact]
	public void FacesTheWayOfTravel() {
		Engine.Hold("Horizontal", 1);
		Run(2);
		Assert.Equal(-1, Find("Hero1").transform.localScale.x);
		Engine.Hold("Horizontal", -1);
		Run(2);
		Assert.Equal(1, Find("Hero1").transform.localScale.x);
	}

	[Fact]
	public void SpriteCellsCycleAtFpsOnRowZeroIdleAndRowOneRunning() {
		Material sheet = Find("Hero1").GetComponent<Renderer>().material;
		Run(15);
		Vector2 cell = sheet.GetTextureOffset("_MainTex");
		Assert.Equal((0.5f, 0.75f), (cell.x, cell.y));
		Engine.Hold("Horizontal", 1);
		Run(12);
		cell = sheet.GetTextureOffset("_MainTex");
		Assert.Equal((0f, 0.5f), (cell.x, cell.y));
	}

	[Fact]
	public void TheCameraFollowsAndShowsTheActiveCharactersHudAndSkybox() {
		Find("Camera").GetComponent<CameraFollow>().height = 2;
		Put("Hero1", 1.5f, 1);
		Engine.Hold("Horizontal", 1);
		Run(20);
		Engine.Hold("Horizontal", 0);
		Run(60);
		Assert.True(At("Hero1").x > 2);
		Assert.Equal(At("Hero1").x, At("Camera").x, 0.5f);
		Assert.Equal(new[] { true, false, false }, Active("HUD1", "HUD2", "HUD3"));
		Assert.Equal("Sky1", Find("Camera").GetComponent<Skybox>().material.name);
		Engine.Hold("Swap right", 1);
		Run(1);
		Assert.Equal(new[] { false, true, false }, Active("HUD1", "HUD2", "HUD3"));
		Assert.Equal("Sky2", Find("Camera").GetComponent<Skybox>().material.name);
		Put("Hero2", 26, 4);
		Run(120);
		Assert.Equal(At("Hero2").y, At("Camera").y, 0.5f);
	}

	[Fact]
	public void SwappingShowsOnlyTheActiveCharacterAndItsPlatforms() {
		Run(65);
		Assert.Equal(new[] { true, true, true, false, false }, Active("Mover", "Lift", "Faller", "Step2", "Step3"));
		Engine.Hold("Swap right", 1);
		Run(1);
		Assert.Equal(new[] { false, true, false }, Active("Hero1", "Hero2", "Hero3"));
		Assert.Equal(new[] { false, false, false, true, false }, Active("Mover", "Lift", "Faller", "Step2", "Step3"));
	}

	[Fact]
	public void SwapsAtMostOnceASecondAndWrapsAtBothEnds() {
		ManagePlayer manager = Find("GameController").GetComponent<ManagePlayer>();
		Run(65);
		Engine.Hold("Swap left", 1);
		Run(30);
		Assert.Equal(2, manager.getActivePlayer());
		Engine.Hold("Swap left", 0);
		Engine.Hold("Swap right", 1);
		Run(35);
		// Holding left wraps from 0 to 2 and does not swap again within these 30 frames. The right
		// swap comes only once 65 frames have passed since then, and it wraps from 2 back to 0.
		Assert.Equal(0, manager.getActivePlayer());
	}

	[Fact]
	public void FallingBelowTheKillHeightCostsALifeAndRespawns() {
		Put("Hero1", -12, 1);
		Run(1);
		Assert.Equal("3", Lives);
		Run(100);
		Assert.Equal("2", Lives);
		Assert.Equal(new Vector3(0, 1, 0), At("Hero1"));
	}

	[Fact]
	public void TheFourthFallEndsTheGameThenReiniciarRestartsWithFullLivesAndSairQuits() {
		for (int fall = 1; fall <= 3; fall++) {
			Put("Hero1", 0, -21);
			Run(1);
		}
		Run(1);
		Assert.Equal(("0", 1f), (Lives, Time.timeScale));
		Put("Hero1", 0, -21);
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Box Game Over.", "Button Reiniciar", "Button Sair" }, Engine.drawn);
		Click("Sair");
		Assert.True(Engine.quitAsked);
		Click("Reiniciar");
		Run(1);
		Assert.Equal(("3", 1f), (Lives, Time.timeScale));
	}

	[Fact]
	public void ACheckpointMovesTheSpawnToThePlayerWhoEntersIt() {
		Put("Hero1", 3, 1);
		Run(1);
		// The checkpoint box spans y 0.5 to 2.5, so a hero centred at (3, 1) overlaps it. Triggers
		// are checked in this same frame, before Update.
		Assert.Equal(new Vector3(3, 1, 0), At("Spawn"));
	}

	[Fact]
	public void OnlyAPlayerTriggersTheCheckpointAndTheFinish() {
		Find("Hero1").tag = "Untagged";
		Put("Hero1", 3, 1);
		Run(1);
		Put("Hero1", 28, 4.5f);
		Run(1);
		Assert.Equal(new Vector3(0, 1, 0), At("Spawn"));
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.drawn);
	}

	[Fact]
	public void MovingPlatformsGoBackAndForthBetweenStartAndStartPlusAmountToMove() {
		Run(60);
		// The mover starts at 7 and moves at 2/s, so it is at 9 after 1 s, reaches 13 at 3 s and
		// is back at 11 at 4 s. The lift rises from 0 to 2 in 1 s, reaches 3 at 1.5 s, is back at
		// 0 at 3 s and at 2 again at 4 s.
		Assert.Equal(9, At("Mover").x, 0.1f);
		Assert.Equal(2, At("Lift").y, 0.1f);
		Run(180);
		Assert.Equal(11, At("Mover").x, 0.1f);
		Assert.Equal(2, At("Lift").y, 0.1f);
	}

	[Fact]
	public void AFallingPlatformDropsAfterFallTimeVanishesAndComesBackWhenALifeIsLost() {
		Put("Hero1", 21, 4);
		Run(50);
		Assert.Equal(new Vector3(21, 3, 0), At("Faller"));
		Run(45);
		Assert.False(Find("Faller").activeSelf);
		Run(60);
		Assert.Equal("2", Lives);
		Assert.True(Find("Faller").activeSelf);
		Assert.Equal(new Vector3(21, 3, 0), At("Faller"));
	}

	[Fact]
	public void PauseFreezesTimeOnceAndBackResumesAndQuitQuits() {
		Engine.Hold("Pause", 1);
		Run(2);
		Engine.Hold("Pause", 0);
		Run(1);
		Engine.Hold("Pause", 1);
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Box ", "Button Back", "Button Quit" }, Engine.drawn);
		Click("Quit");
		Assert.True(Engine.quitAsked);
		Click("Back");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheFinishFreezesTimeThenReiniciarReloadsTheLevelAndSairQuits() {
		Put("Hero1", 28, 4.5f);
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Box Voce completou o tutorial.", "Button Reiniciar", "Button Sair" }, Engine.drawn);
		Click("Sair");
		Assert.True(Engine.quitAsked);
		Click("Reiniciar");
		Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.Equal(new Vector3(0, 1, 0), At("Hero1"));
	}
}
