/*
 * Builds each level's scene in code. Start resets Engine, registers FirstLevel, WaterRun and
 * Gluten with a build index and a name each, loads the requested level by name and steps once,
 * because the tests look objects up straight after Start. Box, Solid and Body nest inside-out and
 * each returns the same object. Box makes the named, tagged object with its sized renderer, Solid
 * reads that size into a 2D collider, and Body adds a 2D rigidbody. Reusable pieces pass through
 * Prefab before a controller's list or field holds them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load, set up in code from the project's classes; blank boxes stand
/// in for the art.
/// </summary>
public static class Levels
{
	/// <summary>Empties the stand-in, registers the three levels and loads one of them.</summary>
	public static void Start(string level)
	{
		Engine.Reset();
		// The numbers are build indices. The game-over test expects Application.loadedLevel to be
		// 1 after its reload, and these names must match the strings later passed to LoadLevel.
		Engine.Level(1, "FirstLevel", FirstLevel);
		Engine.Level(2, "WaterRun", WaterRun);
		Engine.Level(3, "Gluten", Gluten);
		Application.LoadLevel(level);
		Engine.Step();
	}

	/// <summary>An object at this place with a blank renderer of this size.</summary>
	public static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		// Tags carry meaning for collisions: "Player" for the player, "Floor" for walkable pieces
		// and "wall" for the Gluten walls. The meteor test retags the player "Untagged" to keep
		// hits off it.
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		go.AddComponent<Renderer>().size = size;
		return go;
	}

	/// <summary>Adds a box collider of the renderer's size.</summary>
	public static GameObject Solid(GameObject go)
	{
		// The Vector3 size converts implicitly to a Vector2, dropping z, and is copied, so
		// resizing the renderer later leaves the collider as it was.
		go.AddComponent<BoxCollider2D>().size = go.renderer.size;
		return go;
	}

	/// <summary>
	/// A gravityScale of 0 keeps meteors, clouds, smoke, the shower emitter and the Gluten pieces
	/// from falling, while characters get 1.
	/// </summary>
	public static GameObject Body(GameObject go, float gravityScale)
	{
		go.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
		return go;
	}

	/// <summary>A character: body, collider, skeleton with its animator, and life.</summary>
	public static PlayerLifeController Character(GameObject go)
	{
		Body(Solid(go), 1);
		go.AddComponent<Animator>();
		PlayerLifeController life = go.AddComponent<PlayerLifeController>();
		life.skeleton = go.AddComponent<Skeleton>();
		return life;
	}

	/// <summary>
	/// Callers store the object Engine.Prefab returns in the controller, never the argument.
	/// </summary>
	static GameObject Prefab(GameObject go) => Engine.Prefab(go);

	static void FirstLevel()
	{
		// Starts at x 2, and the walking test expects x 2.2 after one frame of full Horizontal
		// input.
		GameObject player = Box("Player", new Vector3(2, 1, 0), new Vector3(1, 2, 0), "Player");
		PlayerFirstMovement movement = player.AddComponent<PlayerFirstMovement>();
		movement.skeleton = Character(player).skeleton;
		movement.jumpForce = 8;
		CameraController camera = new GameObject("Camera").AddComponent<CameraController>();
		camera.player = player;
		camera.offset = new Vector3(0, 2, -10);

		SimpleRunEnvironmentController level = new GameObject("Environment").AddComponent<SimpleRunEnvironmentController>();
		level.player = player;
		level.levelLength = 6;
		level.clearLastElements = true;
		level.floorPrefabs = new List<GameObject> { Floor(16), Floor(24) };
		level.ledgesPrefabs = new List<GameObject> { Prefab(Solid(Box("Ledge", new Vector3(0, 0.5f, 0), new Vector3(3, 1, 0), "Floor"))) };
		level.naturePrefabs = new List<GameObject> { Prefab(Box("Tree", new Vector3(0, 2, 0), new Vector3(1, 4, 0))) };
		level.cloudsPrefabs = new List<GameObject> { Prefab(Body(Box("Cloud", new Vector3(0, 9, 0), new Vector3(3, 1, 0)), 0)) };
		level.dinosPrefabs = new List<GameObject> { Dino("Green dino"), Dino("Blue dino") };
		level.skyPrefab = Prefab(Box("Sky", new Vector3(0, 6, 0), new Vector3(40, 12, 0)));
		level.cavePrefab = Prefab(Box("Cave", new Vector3(0, 2, 0), new Vector3(6, 4, 0)));

		GameObject meteor = Prefab(Body(Solid(Box("Meteor", Vector3.up, new Vector3(0.8f, 0.8f, 0))), 0));
		meteor.AddComponent<MeteorController>();
		meteor.AddComponent<ShowerElementCollisionController>();
		MeteorShowerController shower = Body(Box("Meteor shower", new Vector3(-8, 1.5f, 0), new Vector3(1, 1, 0)), 0).AddComponent<MeteorShowerController>();
		shower.showerElementPrefab = meteor;
		// The meteor test lowers maxShowerSize to 3 and expects the oldest meteor removed when a
		// fourth arrives. Each new meteor starts at this emitter's (-8, 1.5, 0).
		shower.showerIntensivity = 1.5f;
		shower.maxShowerSize = 10;

		VolcanoSmokeController volcano = Box("Volcano", new Vector3(-20, 3, 0), new Vector3(8, 6, 0)).AddComponent<VolcanoSmokeController>();
		volcano.top = Box("Volcano top", new Vector3(-20, 6, 0), new Vector3(2, 1, 0));
		volcano.showerElementPrefab = Prefab(Body(Box("Smoke", Vector3.up, new Vector3(1, 1, 0)), 0));
		volcano.showerIntensivity = 10;
		volcano.maxShowerSize = 20;

		NarrationController narration = new GameObject("Narration").AddComponent<NarrationController>();
		narration.texts = new List<string> { "The sky is falling!", "Find the others and run!", "The cave is our only hope." };
		narration.narrationCanvas = narration.gameObject.AddComponent<Canvas>();
		narration.avatarHolder = new GameObject("Avatar");
		narration.avatarHolder.AddComponent<Image>();
		narration.labelHolder = new GameObject("Caption");
		narration.labelHolder.AddComponent<Text>();

		FirstLevelExtinctController gameOver = new GameObject("Game over").AddComponent<FirstLevelExtinctController>();
		gameOver.player = player;
		// The Image on this same object is what the game-over test reads: alpha 0 until the player
		// is extinct, then 1.
		gameOver.gameOver = gameOver.gameObject.AddComponent<Canvas>();
		gameOver.gameObject.AddComponent<Image>();

		SauronEyeController watcher = new GameObject("Watcher").AddComponent<SauronEyeController>();
		watcher.eye = Box("Eye", new Vector3(30, 9, 0), new Vector3(1, 1, 0));
		watcher.player = player;

		GameObject dust = Box("Dust", new Vector3(2, 0, 0), new Vector3(1, 1, 0));
		dust.AddComponent<ParticleSystem>();
		new GameObject("Particles").AddComponent<ParticlePositioner>().systems = new List<ParticleSystem> { dust.GetComponent<ParticleSystem>() };
	}

	/// <summary>
	/// Centred at y -1 with height 2, every floor's top edge is at y 0 whatever its width, and a
	/// ledge centred at y 0.5 with height 1 rests on it.
	/// </summary>
	static GameObject Floor(float width) => Prefab(Solid(Box("Floor", new Vector3(0, -1, 0), new Vector3(width, 2, 0), "Floor")));

	static GameObject Dino(string name)
	{
		GameObject dino = Prefab(Box(name, Vector3.up, new Vector3(1, 1, 0)));
		DinoFollowController follow = dino.AddComponent<DinoFollowController>();
		follow.skeleton = Character(dino).skeleton;
		follow.maxDistance = 3;
		return dino;
	}

	static void WaterRun()
	{
		// This level uses 3D colliders and rigidbodies. Centred at z 20 with depth 40, the tunnel
		// spans z 0 to 40.
		GameObject tunnel = Box("Tunnel", new Vector3(0, -0.5f, 20), new Vector3(6, 1, 40), "Floor");
		tunnel.AddComponent<BoxCollider>().size = tunnel.renderer.size;
		tunnel.AddComponent<WaterRunEnviromentController>();
		GameObject player = Box("Player", new Vector3(0, 1, 1), new Vector3(1, 2, 1), "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = player.renderer.size;
		WaterRunPlayerController runner = player.AddComponent<WaterRunPlayerController>();
		runner.enviroment = tunnel;
		// The run test expects forward velocity 10 and, at Horizontal -0.5, sideways velocity -0.5
		// × 10 = -5.
		runner.runningSpeed = 10;
		runner.jumpForce = 400;
		GameObject obstacle = Box("Obstacle", new Vector3(2, 0.5f, 15), new Vector3(1, 1, 1), "WaterRunObstacle");
		obstacle.AddComponent<BoxCollider>().size = obstacle.renderer.size;
		WaterRunCameraController camera = new GameObject("Camera").AddComponent<WaterRunCameraController>();
		camera.player = player;
		camera.yOffset = 2;
		camera.distanceFromPlayer = 6;
	}

	/// <summary>The walls carry bodies of their own, so a touch leaves the gluten's velocity to its script.</summary>
	static void Gluten()
	{
		// All three pieces float with gravityScale 0. The test expects the gluten's velocity to
		// flip between (20, 0) and (-20, 0) at the walls 10 either side.
		Body(Solid(Box("Gluten", new Vector3(0, 0, 0), new Vector3(1, 1, 0))), 0).AddComponent<GlutenBehaviour>();
		Body(Solid(Box("Wall", new Vector3(-10, 0, 0), new Vector3(1, 6, 0), "wall")), 0);
		Body(Solid(Box("Wall", new Vector3(10, 0, 0), new Vector3(1, 6, 0), "wall")), 0);
	}
}
