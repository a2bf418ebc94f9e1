/*
 * Checks the water run and, through it, the Gluten level. The constructor builds a fresh WaterRun
 * for each test, and objects are found through FirstLevelTests' helpers by using static. The run
 * is 3D, so speeds and positions are read on x, y and z from the player's Rigidbody and transform.
 * The Gluten test loads that level directly and steps once before looking up its body.
 */
using UnityEngine;
using Xunit;
using static FirstLevelTests;

/// <summary>The water run and the Gluten level as the example builds them.</summary>
public class WaterRunTests
{
	GameObject player;
	WaterRunPlayerController runner;

	public WaterRunTests()
	{
		Levels.Start("WaterRun");
		player = Find("Player");
		runner = player.GetComponent<WaterRunPlayerController>();
	}

	[Fact]
	public void ThePlayerRunsAlongZSteersJumpsAndReachingTheEndLoadsGluten()
	{
		Engine.Run(1);
		Assert.Equal(10, runner.rigidbody.velocity.z);
		Assert.Equal(0, player.transform.position.x);
		Engine.Hold("Horizontal", -0.5f);
		Engine.Hold("Jump", 1);
		Engine.Step();
		Assert.Equal(-5, runner.rigidbody.velocity.x);
		Assert.True(runner.rigidbody.velocity.y > 0);
		Engine.Hold("Horizontal", 0);
		Engine.Run(2);
		// Still the water run after two more seconds, then Gluten within another 1.5.
		Assert.Equal("WaterRun", Application.loadedLevelName);
		Engine.Run(1.5f);
		Assert.Equal("Gluten", Application.loadedLevelName);
	}

	[Fact]
	public void AnObstacleHaltsForwardRunningWhileSteeringGoesOn()
	{
		GameObject obstacle = Find("Obstacle");
		obstacle.transform.position = new Vector3(0, 0.5f, 8);
		obstacle.AddComponent<Rigidbody>().useGravity = false; // leaves the halt to the script
		Engine.Run(1);
		float z = player.transform.position.z;
		// The player starts at z 1, and its front face (z + 0.5) meets the obstacle's near face at
		// 8 - 0.5 = 7.5, so it halts near z 7. Steering still moves x afterwards.
		Assert.InRange(z, 6.9f, 7.2f);
		Engine.Hold("Horizontal", 1);
		Engine.Step();
		Assert.Equal(z, player.transform.position.z, 3);
		Assert.True(player.transform.position.x > 0);
	}

	[Fact]
	public void BlockInputStopsRunningAndJumpingAndStopPlayerZeroesTheVelocity()
	{
		Engine.Run(0.5f);
		runner.stopPlayer();
		Assert.Equal(new Vector3(0, 0, 0), runner.rigidbody.velocity);
		runner.blockInput(true);
		Engine.Hold("Jump", 1);
		Engine.Hold("Horizontal", 1);
		Vector3 at = player.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(at.z, player.transform.position.z, 3);
		Assert.Equal(at.x, player.transform.position.x, 3);
		Assert.Equal(at.y, player.transform.position.y, 2);
	}

	[Fact]
	public void TheCameraKeepsItsXAndFollowsBehindAndAbove()
	{
		Find("Camera").transform.position = new Vector3(3, 0, 0);
		Engine.Run(1);
		Vector3 camera = Find("Camera").transform.position;
		// The camera keeps the x it was given, 3, rather than taking the player's 0.
		Assert.Equal(3, camera.x);
		Assert.Equal(player.transform.position.z - 6, camera.z, 3);
		Assert.Equal(player.transform.position.y + 2, camera.y, 3);
	}

	[Fact]
	public void TheGlutenBodyMovesSidewaysAndTurnsBackAtEachWall()
	{
		Application.LoadLevel("Gluten");
		Engine.Step();
		Rigidbody2D body = Find("Gluten").rigidbody2D;
		Engine.Run(0.3f);
		Assert.Equal(new Vector2(20, 0), body.velocity);
		Engine.Run(0.3f);
		Assert.Equal(new Vector2(-20, 0), body.velocity);
		Engine.Run(0.9f);
		Assert.Equal(new Vector2(20, 0), body.velocity);
		// Gravity scale 0 keeps the gluten at y 0 throughout.
		Assert.Equal(0, body.transform.position.y);
	}
}
