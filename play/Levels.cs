// The start's levels, built in code from the game's classes and wired as a scene would be. Engine
// scenes are not written; art is a blank placeholder (white materials, named clips with a length).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Levels 
{
	/// <summary>
	/// Registers each builder under its level name; Loop.Load looks the name up there, so this must
	/// run before the first load.
	/// </summary>
	public static void Register()
	{
		Loop.Levels["Mainmenu"] = Mainmenu;
		Loop.Levels["test"] = Test;
	}

	/// <summary>
	/// Builds the menu: a camera ten units back on z, a fixed line of text, and one object with the
	/// best-time text and input handlers.
	/// </summary>
	static void Mainmenu()
	{
		Make(null, 0, 0, -10).AddComponent<Camera>();
		Text(null, "click to dive, escape to quit.");
		GameObject menu = Make(null, 0, 0, 0);
		// This TextMesh starts null, and Program.OnScreen skips null or empty texts, so nothing
		// shows until BestTimeDisplay writes to it.
		menu.AddComponent<BestTimeDisplay>().timeDisp = Text(null, null);
		menu.AddComponent<LoadLevelOnMouseDown>();
		menu.AddComponent<QuitGameOnEscapeKeyDown>();
	}

	/// <summary>
	/// Builds the play level: the player and camera, the HUD panels, two enemy waves, a missile
	/// turret, a respawner and a weed.
	/// </summary>
	static void Test()
	{
		GameObject player = Make(null, 0, 85, 0);
		player.layer = 8;
		player.AddComponent<CharacterController>().radius = 1.0f;
		player.AddComponent<PlayerLogic>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		HealthHandler health = player.AddComponent<HealthHandler>();
		health.team = Team.Player;
		health.maxHealth = 5;
		health.regenerates = true;
		TentaclesController tentacles = player.AddComponent<TentaclesController>();
		ObjectiveHUD objectiveHUD = player.AddComponent<ObjectiveHUD>();
		// This MouseLook keeps the default MouseX axis and yaws the whole player; the camera's own
		// one, set to MouseY, adds only pitch.
		objectiveHUD.mouseLookX = player.AddComponent<MouseLook>();
		player.AddComponent<DarknessEffects>();

		GameObject cam = Make(player.transform, 0, 0.5f, 0);
		cam.AddComponent<Camera>();
		objectiveHUD.mouseLookY = cam.AddComponent<MouseLook>();
		objectiveHUD.mouseLookY.axis = MouseLook.RotationAxis.MouseY;
		// All three get the camera's transform, whose world rotation combines the player's yaw
		// with the camera's pitch.
		movement.lookTransform = tentacles.lookTransform = objectiveHUD.lookTransform = cam.transform;
		// The tentacles sit 1.5 units ahead of the camera at the four corners of a 1.4 by 1
		// rectangle, so they turn with the view.
		tentacles.topLeftTentacle = Tentacle(cam.transform, -0.7f, 0.5f);
		tentacles.topRightTentacle = Tentacle(cam.transform, 0.7f, 0.5f);
		tentacles.bottomLeftTentacle = Tentacle(cam.transform, -0.7f, -0.5f);
		tentacles.bottomRightTentacle = Tentacle(cam.transform, 0.7f, -0.5f);

		GameObject objectivePanel = Anchor(AnchorPoint.TopCenter);
		objectiveHUD.titleText = Text(objectivePanel.transform, null);
		objectiveHUD.statusText = Text(objectivePanel.transform, null);
		objectiveHUD.infoText = Text(objectivePanel.transform, null);
		objectiveHUD.distText = Text(objectivePanel.transform, null);
		GameObject healthPanel = Anchor(AnchorPoint.BottomLeft);
		HealthHUD healthHUD = healthPanel.AddComponent<HealthHUD>();
		healthHUD.healthHandler = health;
		healthHUD.labelText = Text(healthPanel.transform, "health");
		healthHUD.healthText = Text(healthPanel.transform, null);
		healthHUD.regenText = Text(healthPanel.transform, null);
		healthHUD.dangerText = Text(healthPanel.transform, null);
		// WinScreen deactivates its own object in Awake, and Loop.All skips objects with an
		// inactive parent, so both lines stay hidden until Display.
		WinScreen winScreen = Anchor(AnchorPoint.Center).AddComponent<WinScreen>();
		winScreen.secondLine = Text(winScreen.transform, null);
		winScreen.thirdLine = Text(winScreen.transform, null);

		Explosion playerExplosion = Explosion(Team.Player);
		GameObject enemy = Grabbable(2, playerExplosion);
		Animation anims = enemy.AddComponent<Animation>();
		anims.clips.AddRange(Clips("idle", "grabbed", "hurt", "vulnerable"));
		enemy.GetComponent<Grabbable>().anims = anims;
		// Grabbable has already passed this object to Loop.Prefab, so components added from here
		// on belong to the prefab and are copied with it by Instantiate.
		enemy.AddComponent<Objective>();
		ObjectiveManager objectives = Make(null, 0, 0, 0).AddComponent<ObjectiveManager>();
		// Each wave gets its own spawner prefab: wave 1 has two spawn points, wave 2 has one.
		objectives.waves = new ObjectiveWave[] {
			Wave(objectives.transform, "wave 1", enemy, new Vector3(0, 85.5f, 10), new Vector3(6, 85.5f, 9)),
			Wave(objectives.transform, "wave 2", enemy, new Vector3(-6, 85.5f, 10))
		};

		GameObject missile = Grabbable(0, playerExplosion);
		// Unlike the other grabbables the missile is smaller, not kinematic, so Physics.Step moves
		// it by its velocity, and starts with its trail shown.
		missile.GetComponent<Collider>().radius = 0.3f;
		missile.GetComponent<Rigidbody>().isKinematic = false;
		missile.GetComponent<TrailRenderer>().enabled = true;
		missile.AddComponent<AudioSource>().isPlaying = true;
		PlayerTrackingMissile tracking = missile.AddComponent<PlayerTrackingMissile>();
		tracking.explosionPrefab = Explosion(Team.Enemy);
		tracking.trail = missile.GetComponent<TrailRenderer>();
		GameObject turret = Make(null, 80, 85, 0);
		turret.AddComponent<Collider>().radius = 2.0f;
		turret.AddComponent<AudioSource>();
		HealthHandler turretHealth = turret.AddComponent<HealthHandler>();
		turretHealth.team = Team.Enemy;
		turretHealth.maxHealth = 3;
		MissileSpawner spawner = turret.AddComponent<MissileSpawner>();
		spawner.missilePrefab = missile;
		// The single spawn point is a child three units along -x from the turret at x 80, so it is
		// at (77, 85, 0).
		spawner.spawnTransforms = new Transform[] { Make(turret.transform, -3, 0, 0).transform };

		GameObject respawnable = Grabbable(1, playerExplosion);
		Respawner respawner = Make(null, 0, 85, -150).AddComponent<Respawner>();
		respawner.spawnedPrefab = respawnable.AddComponent<Respawnable>();

		GameObject weed = Make(null, 0, 60, 30);
		weed.AddComponent<Animation>().clips.AddRange(Clips("sway"));
		weed.AddComponent<AnimLooper>();
		Make(null, 0, 0, 0).AddComponent<LoadLevelOnEscapeKey>();
	}

	/// <summary>
	/// The parent is set first because its setter keeps the world position; (0, 0.5, 0) under the
	/// player at (0, 85, 0) then ends at (0, 85.5, 0).
	/// </summary>
	static GameObject Make(Transform aParent, float aX, float aY, float aZ)
	{
		GameObject made = new GameObject();
		made.transform.parent = aParent;
		made.transform.localPosition = new Vector3(aX, aY, aZ);
		return made;
	}

	static TextMesh Text(Transform aParent, string aText)
	{
		TextMesh text = Make(aParent, 0, 0, 0).AddComponent<TextMesh>();
		text.text = aText;
		return text;
	}

	static GameObject Anchor(AnchorPoint aAnchor)
	{
		ScreenAnchor anchor = Make(null, 0, 0, 0).AddComponent<ScreenAnchor>();
		anchor.anchoredTransform = anchor.transform;
		anchor.anchor = aAnchor;
		anchor.distToCam = 1.0f;
		return anchor.gameObject;
	}

	static Tentacle Tentacle(Transform aCamera, float aX, float aY)
	{
		Tentacle tentacle = Make(aCamera, aX, aY, 1.5f).AddComponent<Tentacle>();
		tentacle.grabPoint = tentacle.transform;
		return tentacle;
	}

	static AnimationState[] Clips(params string[] aNames)
	{
		// Every clip is 0.5 seconds with WrapMode.Default, so the stub Animation plays it once for
		// that time unless its own wrapMode is Loop.
		return Array.ConvertAll(aNames, name => new AnimationState { name = name, length = 0.5f });
	}

	static Explosion Explosion(Team aTeam)
	{
		GameObject explosion = Make(null, 0, 0, 0);
		explosion.transform.localScale = new Vector3(6, 6, 6);
		explosion.AddComponent<Explosion>().team = aTeam;
		Loop.Prefab(explosion);
		// Returning the component lets Instantiate on it hand back the copy's Explosion, looked up
		// through the copy map.
		return explosion.GetComponent<Explosion>();
	}

	// A prefab that tentacles can hit, grab and throw.
	static GameObject Grabbable(int aHealth, Explosion aExplosion)
	{
		GameObject grabbable = Make(null, 0, 0, 0);
		grabbable.AddComponent<Collider>().radius = 1.0f;
		grabbable.AddComponent<Rigidbody>().isKinematic = true;
		HealthHandler health = grabbable.AddComponent<HealthHandler>();
		health.team = Team.Enemy;
		health.maxHealth = aHealth;
		grabbable.AddComponent<Grabbable>().explosionPrefab = aExplosion;
		grabbable.AddComponent<Highlighter>();
		grabbable.AddComponent<Renderer>();
		grabbable.AddComponent<TrailRenderer>().enabled = false;
		grabbable.AddComponent<LayerChanger>();
		Loop.Prefab(grabbable);
		return grabbable;
	}

	static ObjectiveWave Wave(Transform aManager, string aTitle, GameObject aEnemy, params Vector3[] aSpawns)
	{
		GameObject spawner = Make(null, 0, 0, 0);
		WaveSpawner waveSpawner = spawner.AddComponent<WaveSpawner>();
		waveSpawner.enemyPrefab = aEnemy;
		// The spawner sits at the origin, so each point's local position equals its world position
		// in the prefab.
		waveSpawner.spawnTransforms = Array.ConvertAll(aSpawns, p => Make(spawner.transform, p.x, p.y, p.z).transform);
		Loop.Prefab(spawner);
		ObjectiveWave wave = Make(aManager, 0, 0, 0).AddComponent<ObjectiveWave>();
		wave.title = aTitle;
		wave.spawnerPrefab = waveSpawner;
		return wave;
	}
}
