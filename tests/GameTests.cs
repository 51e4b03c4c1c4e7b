/*
 * Tests that drive whole levels through typed input, one step at a time, and then check positions,
 * health, colours, saved prefs and the text that Program.OnScreen returns. Each test calls Play
 * first, which resets the shared state that would otherwise carry over from earlier tests:
 * registered levels, the saved prefs file, the quit flag and the game manager singleton.
 * Program.Step takes an optional repeat count followed by comma-separated inputs, where
 * "Name=value" sets an axis and a bare name presses a button. An empty string runs one step with
 * no input.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is shared static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a level that the start builds, as the menu does, and plays it by typed input.
/// </summary>
public class GameTests 
{
	/// <summary>
	/// Deleting the prefs file makes every test start without a saved shortest time. The last empty
	/// step lets the freshly loaded objects run once before a test looks at them.
	/// </summary>
	static void Play(string aLevel)
	{
		Levels.Register();
		File.Delete("playerprefs.txt");
		Loop.Quit = false;
		GameManager.Singleton().Reset();
		Loop.Load(aLevel);
		Program.Step(string.Empty);
	}

	/// <summary>
	/// The result is copied to an array, so the indexes that a test holds stay fixed while later
	/// steps add or destroy objects.
	/// </summary>
	static T[] All<T>() where T : class
	{
		return Loop.All<T>().ToArray();
	}

	static T One<T>() where T : class
	{
		// Throws when nothing of that type is loaded, which also fails the test.
		return Loop.All<T>()[0];
	}

	static Color Tint(Color aColor)
	{
		// Each channel is blended two parts colour to one part white. For example, yellow (1,1,0)
		// becomes (1,1,1/3) and red becomes (1,1/3,1/3), while white stays white.
		return new Color((1 + aColor.r * 2.0f) / 3.0f, (1 + aColor.g * 2.0f) / 3.0f, (1 + aColor.b * 2.0f) / 3.0f, 1);
	}

	[Fact]
	public void MainMenuShowsTheBestTimeStartsARoundAndQuits()
	{
		// Without a stored time, the menu shows no best-time line.
		Play("Mainmenu");
		Assert.DoesNotContain("best time", Program.OnScreen());
		PlayerPrefs.SetFloat("ShortestTime", 12.34f);
		// The menu is reloaded because it only reads the stored time when it loads. The value
		// 12.34 is shown to one decimal place as 12.3s.
		Loop.Load("Mainmenu");
		Program.Step(string.Empty);
		Assert.Contains("| best time: 12.3s", Program.OnScreen());
		// Starting a new round with a click has to clear an earlier loss.
		GameManager.Singleton().LoseGame();
		Program.Step("Mouse0");
		Assert.Single(All<PlayerLogic>());
		Assert.False(GameManager.Singleton().DidLose());
		Loop.Load("Mainmenu");
		// On the menu, Escape sets the quit flag. The level's Escape test shows that it does not
		// set it there.
		Program.Step("Escape");
		Assert.True(Loop.Quit);
	}

	[Fact]
	public void SwimmingFollowsTheLookAndStopsWhenDead()
	{
		Play("test");
		Transform player = One<PlayerLogic>().transform;
		Program.Step("10 Vertical=1");
		Assert.Equal(2.0f, player.position.z, 3);
		Program.Step("10 Swim Up, Swim Fast");
		Program.Step("5 Swim Down");
		Assert.Equal(104.0f, player.position.y, 3);
		// After this turn, sideways input changes z, which is the axis that forward input moved
		// along before, so sideways movement follows the new heading.
		Program.Step("Mouse X=18");
		Program.Step("5 Horizontal=-1");
		Assert.Equal(3.0f, player.position.z, 3);
		// Once the player is dead, forward input no longer moves it.
		player.GetComponent<HealthHandler>().TakeDamage(5);
		Program.Step("10 Vertical=1");
		Assert.Equal(0.0f, player.position.x, 3);
	}

	[Fact]
	public void MouseTurnsTheBodyAndPitchesTheCameraWithinLimits()
	{
		Play("test");
		Program.Step("Mouse X=2, Mouse Y=100");
		Assert.Equal(10.0f, One<PlayerLogic>().transform.eulerAngles.y, 3);
		// Euler angles are reported in the range 0 to 360, so 300 is a pitch of -60. The large
		// Mouse Y input is held at that limit.
		Assert.Equal(300.0f, Camera.main.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void AimedGrabbableIsTintedYellowThenRedAndReverts()
	{
		Play("test");
		Objective enemy = One<Objective>();
		Material material = enemy.GetComponent<Renderer>().materials[0];
		Assert.Equal(Tint(Color.yellow), material.color);
		// Only the enemy in view gets the tint, and the other objective keeps its plain white
		// colour.
		Assert.Equal(Color.white, All<Objective>()[1].GetComponent<Renderer>().materials[0].color);
		enemy.GetComponent<HealthHandler>().TakeDamage(2);
		Program.Step(string.Empty);
		Assert.Equal(Tint(Color.red), material.color);
		// After the aim leaves the enemy, the colour needs some steps to return to white.
		Program.Step("Mouse X=10");
		Program.Step("10");
		Assert.Equal(Color.white, material.color);
	}

	[Fact]
	public void TentacleAttackHurtsTheHoveredEnemyOrStrikesAtNothing()
	{
		Play("test");
		Grabbable enemy = One<Objective>().GetComponent<Grabbable>();
		// The hovered enemy loses health and plays its "hurt" clip. At zero health it switches to
		// "vulnerable".
		Program.Step("Top Left Tentacle");
		Assert.Equal(1, enemy.healthHandler.Health());
		Assert.True(enemy.anims.IsPlaying("hurt"));
		Program.Step("Top Left Tentacle, Bottom Right Tentacle");
		Program.Step("Bottom Right Tentacle");
		Assert.Equal(0, enemy.healthHandler.Health());
		Assert.True(enemy.anims.IsPlaying("vulnerable"));
		// Aimed away from both enemies, the attack leaves the second enemy at full health and
		// takes nothing.
		Program.Step("Mouse X=-10");
		Program.Step("Top Right Tentacle");
		Assert.Equal(2, All<Objective>()[1].GetComponent<HealthHandler>().Health());
		Assert.False(One<TentaclesController>().topRightTentacle.HasGrabbable());
	}

	[Fact]
	public void VulnerableEnemyIsGrabbedThenThrownAtTheNearestEnemy()
	{
		Play("test");
		Objective[] enemies = All<Objective>();
		enemies[0].GetComponent<HealthHandler>().TakeDamage(2);
		Program.Step("Bottom Left Tentacle");
		Program.Step("20");
		// While the enemy is held it is parented to the tentacle's grab point and moved to layer
		// 8. Throwing it moves it to layer 11.
		Assert.Same(One<TentaclesController>().bottomLeftTentacle.grabPoint, enemies[0].transform.parent);
		Assert.Equal(8, enemies[0].gameObject.layer);
		Program.Step("30 View Nearest Objective");
		Program.Step("View Nearest Objective, Bottom Left Tentacle");
		Assert.Equal(11, enemies[0].gameObject.layer);
		Vector3 toTarget = (enemies[1].transform.position - enemies[0].transform.position).normalized;
		// The throw velocity has to point at the other enemy to within 0.001 of its unit
		// direction.
		Assert.True(Vector3.Distance(toTarget, enemies[0].rigidbody.velocity.normalized) < 0.001f);
		Program.Step("10");
		Assert.Equal(0, enemies[1].GetComponent<HealthHandler>().Health());
		Program.Step("20");
		// A destroyed Unity object converts to false, so this checks that the thrown enemy was
		// removed.
		Assert.False(enemies[0]);
	}

	[Fact]
	public void TurretMissilesHomeInAndCanBeGrabbedThrownBackOrShot()
	{
		Play("test");
		Transform player = One<PlayerLogic>().transform;
		// This position puts the player within the turret's range, and the turret test below moves
		// the player here for the same reason.
		player.position = new Vector3(50, 85, 0);
		Program.Step("60");
		MissileSpawner turret = One<MissileSpawner>();
		Assert.True(turret.audio.isPlaying);
		PlayerTrackingMissile missile = One<PlayerTrackingMissile>();
		Program.Step("200");
		Assert.False(missile);
		Assert.Equal(3, player.GetComponent<HealthHandler>().Health());

		Program.Step("100");
		missile = One<PlayerTrackingMissile>();
		Tentacle tentacle = One<TentaclesController>().topLeftTentacle;
		// Grabbing a missile stops it, silences it and hides its trail.
		tentacle.Grab(missile.GetComponent<Grabbable>());
		Assert.Equal(Vector3.zero, missile.rigidbody.velocity);
		Assert.False(missile.audio.isPlaying || missile.trail.enabled);
		Program.Step("20");
		// A missile thrown back at the turret damages it.
		tentacle.ThrowTowardPos(turret.transform.position);
		Program.Step("30");
		Assert.Equal(1, turret.GetComponent<HealthHandler>().Health());

		Program.Step("300");
		missile = One<PlayerTrackingMissile>();
		// A single point of damage is enough to destroy the missile on the next step.
		missile.GetComponent<HealthHandler>().TakeDamage(1);
		Program.Step(string.Empty);
		Assert.False(missile);
	}

	[Fact]
	public void HealthShowsOnTheHudRegeneratesAndEndsTheRound()
	{
		Play("test");
		HealthHandler health = One<PlayerLogic>().GetComponent<HealthHandler>();
		// At low health the HUD shows a short bar and a danger warning. After the wait it shows
		// "healing...", and once healed it shows the full five-dash bar.
		health.TakeDamage(3);
		Program.Step(string.Empty);
		Assert.Contains("| health | -- | DANGER!", Program.OnScreen());
		Program.Step("520");
		Assert.Contains("| healing...", Program.OnScreen());
		Program.Step("150");
		Assert.EndsWith("| health | -----", Program.OnScreen());
		Assert.DoesNotContain("healing...", Program.OnScreen());
		// Damage past the remaining health kills the player, and the HUD switches to its game-over
		// text.
		health.TakeDamage(5);
		Program.Step(string.Empty);
		Assert.Contains("you are dead.", Program.OnScreen());
		Assert.EndsWith("| GAME OVER", Program.OnScreen());
		Assert.True(One<PlayerLogic>().IsDead());
	}

	[Fact]
	public void ClearingEveryWaveWinsAndSavesTheFastestTime()
	{
		Play("test");
		// The HUD counts the remaining enemies and uses the singular form when one is left.
		Assert.Contains("| wave 1 | 2 enemies remain.", Program.OnScreen());
		foreach (Objective objective in All<Objective>()) {
			objective.GetComponent<HealthHandler>().TakeDamage(2);
		}
		Program.Step("260");
		Assert.Contains("| wave 2 | 1 enemy remains.", Program.OnScreen());
		All<Objective>()[2].GetComponent<HealthHandler>().TakeDamage(2);
		Program.Step(string.Empty);
		// The time is read after the win, because the clock stops when the game is won.
		float seconds = GameManager.Singleton().GameSeconds();
		Assert.Contains("| victory! |", Program.OnScreen());
		// The "#.0s" format gives one decimal place and a trailing s, matching the HUD text.
		Assert.EndsWith("| new fastest time! | " + seconds.ToString("#.0s"), Program.OnScreen());
		Assert.Equal(seconds, PlayerPrefs.GetFloat("ShortestTime"));
	}

	[Fact]
	public void ViewNearestObjectiveTurnsToItAndShowsItsDistance()
	{
		Play("test");
		// The player first looks away, so reaching the objective needs a real turn.
		Program.Step("Mouse X=-10, Mouse Y=5");
		Program.Step("60 View Nearest Objective");
		// The distance readout appears only while the button is held and is gone after the next
		// step without it.
		Assert.Contains("| 10m |", Program.OnScreen());
		Transform cam = Camera.main.transform;
		Assert.True(Vector3.Dot(cam.forward, (One<Objective>().transform.position - cam.position).normalized) > 0.999f);
		Program.Step(string.Empty);
		Assert.DoesNotContain("10m", Program.OnScreen());
	}

	[Fact]
	public void RespawnerRefillsOnlyWhileThePlayerIsFar()
	{
		Play("test");
		Transform player = One<PlayerLogic>().transform;
		// With the player standing on the respawner, the lost object is not replaced. One step
		// after the player moves back to the origin, it is.
		player.position = One<Respawner>().transform.position;
		One<Respawnable>().GetComponent<HealthHandler>().TakeDamage(1);
		Program.Step("5");
		Assert.Single(All<Respawnable>());
		player.position = Vector3.zero;
		Program.Step(string.Empty);
		Assert.Equal(2, All<Respawnable>().Length);
	}

	[Fact]
	public void BackgroundAndFogDarkenWithDepth()
	{
		Play("test");
		// At the starting depth the background is mid grey. At y = 50 both the background and the
		// fog are black.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Camera.main.backgroundColor);
		One<PlayerLogic>().transform.position = new Vector3(0, 50, 0);
		Program.Step(string.Empty);
		Assert.Equal(Color.black, Camera.main.backgroundColor);
		Assert.Equal(Color.black, RenderSettings.fogColor);
	}

	[Fact]
	public void HudTextsSitAtTheirScreenPointsAndFollowTheCamera()
	{
		Play("test");
		Transform panel = One<HealthHUD>().transform;
		Program.Step("10 Vertical=1, Mouse X=3");
		Assert.Same(Camera.main.transform, panel.parent);
		// Screen point (0,0) at depth 1 is the bottom-left corner, one unit in front of the
		// camera. The panel must still be there after the player has moved and turned.
		Assert.Equal(0.0f, Vector3.Distance(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 1)), panel.position), 3);
	}

	[Fact]
	public void EscapeInTheLevelUnlocksTheCursorAndGoesBackToTheMenu()
	{
		Play("test");
		Screen.lockCursor = true;
		Program.Step("Escape");
		Assert.False(Screen.lockCursor);
		// A BestTimeDisplay is only present on the menu, so finding one shows that Escape loaded
		// the menu.
		Assert.Single(All<BestTimeDisplay>());
		Assert.False(Loop.Quit);
	}

	[Fact]
	public void AnimLooperMakesClipsRepeat()
	{
		Play("test");
		Animation animation = One<AnimLooper>().animation;
		animation.Play("sway");
		// After fifty steps the clip is still playing, so it has been repeated.
		Program.Step("50");
		Assert.True(animation.IsPlaying("sway"));
	}

	[Fact]
	public void WinFreezesTheClockOnceAndKeepsAFasterBest()
	{
		Play("test");
		// A stored best of 0.01 cannot be beaten. The second WinGame call must not move the frozen
		// clock, and the HUD shows dashes in place of the new-record text.
		PlayerPrefs.SetFloat("ShortestTime", 0.01f);
		GameManager manager = GameManager.Singleton();
		manager.WinGame();
		float seconds = manager.GameSeconds();
		Program.Step("10");
		manager.WinGame();
		Assert.Equal(seconds, manager.GameSeconds());
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("ShortestTime"));
		Assert.EndsWith("| ----- | " + seconds.ToString("#.0s"), Program.OnScreen());
	}

	[Fact]
	public void WavesWaitSkipNullWavesAndNearestSkipsDestroyedObjectives()
	{
		Play("test");
		ObjectiveManager manager = One<ObjectiveManager>();
		// The null entry between the two waves has to be skipped, so the title after it still
		// reads "wave 2".
		manager.waves = new ObjectiveWave[] { manager.waves[0], null, manager.waves[1] };
		foreach (Objective objective in All<Objective>()) {
			objective.GetComponent<HealthHandler>().TakeDamage(2);
		}
		// The step counts bracket the wait: the spawner is still present after 248 steps, and the
		// second wave is active 5 steps later.
		Program.Step("248");
		Assert.Single(All<WaveSpawner>());
		Program.Step("5");
		Assert.Equal("wave 2", manager.WaveTitle());
		Assert.Equal(1, manager.ObjectiveCount());

		Objective far = All<Objective>()[2];
		// The copy at (0,85,3) is placed closer to the origin than the wave-2 enemy. A step runs
		// after each create or destroy so that the change takes effect before the nearest query.
		Objective near = (Objective)Object.Instantiate(One<WaveSpawner>().enemyPrefab.GetComponent<Objective>(), new Vector3(0, 85, 3), Quaternion.identity);
		Program.Step(string.Empty);
		Assert.Same(near, manager.NearestObjective(Vector3.zero));
		Object.Destroy(near.gameObject);
		Program.Step(string.Empty);
		Assert.Same(far, manager.NearestObjective(Vector3.zero));
		Object.Destroy(far.gameObject);
		Program.Step(string.Empty);
		// With no objectives left, the query returns null.
		Assert.Null(manager.NearestObjective(Vector3.zero));
	}

	[Fact]
	public void DeadHealthHandlerTakesNoMoreDamageAndSendsNoMoreMessages()
	{
		Play("test");
		GameObject missile = (GameObject)Object.Instantiate(One<MissileSpawner>().missilePrefab, new Vector3(0, 0, 0), Quaternion.identity);
		Program.Step(string.Empty);
		HealthHandler health = missile.GetComponent<HealthHandler>();
		health.TakeDamage(1);
		health.TakeDamage(1);
		// The second hit leaves the value at -1, and only one explosion is created.
		Assert.Equal(-1, health.Health());
		Assert.Single(All<Explosion>());
	}

	[Fact]
	public void GrabbableIsTakenOnceAndExplodesThreeSecondsAfterAMissedThrow()
	{
		Play("test");
		Grabbable enemy = One<Objective>().GetComponent<Grabbable>();
		enemy.healthHandler.TakeDamage(2);
		Tentacle tentacle = One<TentaclesController>().topLeftTentacle;
		tentacle.Grab(enemy);
		// A grabbed enemy cannot be grabbed again, and it still cannot be grabbed after being
		// thrown.
		Assert.False(enemy.IsGrabbable());
		Program.Step("20");
		// This throw goes straight up and hits nothing. The two later step counts bracket the
		// delay before it explodes.
		tentacle.ThrowTowardPos(new Vector3(0, 200, 0));
		Assert.False(enemy.IsGrabbable());
		Program.Step("145");
		Assert.Empty(All<Explosion>());
		Program.Step("10");
		Assert.Single(All<Explosion>());
	}

	[Fact]
	public void TurretHoldsFireWhileThePlayerIsOutOfRangeOrItIsDead()
	{
		Play("test");
		// From the start position the player is out of range, and later a dead turret fires
		// nothing even with the player in range.
		Program.Step("100");
		Assert.Empty(All<PlayerTrackingMissile>());
		One<MissileSpawner>().GetComponent<HealthHandler>().TakeDamage(3);
		One<PlayerLogic>().transform.position = new Vector3(50, 85, 0);
		Program.Step("100");
		Assert.Empty(All<PlayerTrackingMissile>());
	}
}
