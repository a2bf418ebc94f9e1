/*
 * Drives the first level frame by frame and checks its controllers through what they leave on
 * objects, animators and bodies. xUnit builds the class anew for each test, so the constructor
 * gives every test a fresh level: it seeds Random, calls Levels.Start and caches the player's
 * Animator and life. Tests hold input with Engine.Hold, advance with Step or with Run in seconds,
 * and look objects up by the names Levels gives them. Parallel runs are off for the assembly
 * because Engine and Random are shared statics that each constructor resets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The first level as the example builds it, run on the stand-in's frames.</summary>
public class FirstLevelTests
{
	/// <summary>
	/// Linq First throws when no object has the name, and when several share it, it picks the one
	/// that comes first in Engine.Objects.
	/// </summary>
	public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	/// <summary>
	/// Deferred: each enumeration rereads Engine.Objects, so the meteor loops see objects added or
	/// destroyed since the last frame.
	/// </summary>
	static IEnumerable<GameObject> All(string name) => Engine.Objects.Where(o => o.name == name);

	GameObject player;
	Animator animator;
	PlayerLifeController life;

	public FirstLevelTests()
	{
		// A fixed seed makes every draw from Random repeat from run to run.
		Random.InitState(7);
		Levels.Start("FirstLevel");
		player = Find("Player");
		animator = player.GetComponent<Animator>();
		life = player.GetComponent<PlayerLifeController>();
	}

	void Quiet()
	{
		// With the emitter gone, no further meteors spawn, so tests watching dinos, captions or
		// the eye aren't disturbed by hits.
		Object.Destroy(Find("Meteor shower"));
		Engine.Step();
	}

	[Fact]
	public void ThePlayerWalksAndJumpsFromTheFloor()
	{
		Engine.Step();
		Engine.Hold("Horizontal", 1);
		Engine.Hold("Jump", 1);
		Engine.Step();
		Assert.Equal(2.2f, player.transform.position.x, 3);
		Assert.True(animator.GetBool("Running") && animator.GetBool("Jumping"));
		Assert.True(player.rigidbody2D.velocity.y > 7);
		Engine.Run(0.2f);
		Assert.True(player.rigidbody2D.velocity.y < 5, "no jump in the air");
		Engine.Run(0.3f);
		Assert.False(animator.GetBool("Jumping"));
	}

	[Fact]
	public void TheDeadZoneKeepsRunningOffAndAnExtinctPlayerNeitherWalksNorJumps()
	{
		Engine.Step();
		// 0.005 falls inside the dead zone, so Running stays off. Then, with isExtinct set, full
		// input must neither move x nor start a jump.
		Engine.Hold("Horizontal", 0.005f);
		Engine.Step();
		Assert.False(animator.GetBool("Running"));
		life.isExtinct = true;
		Engine.Hold("Horizontal", 1);
		Engine.Hold("Jump", 1);
		float x = player.transform.position.x;
		Engine.Step();
		Assert.Equal(x, player.transform.position.x);
		Assert.False(animator.GetBool("Jumping"));
	}

	[Fact]
	public void EachHitTakesALifeUntilThePlayerIsExtinct()
	{
		Engine.Run(0.1f);
		life.Hit();
		life.Hit();
		// Three lives: two hits leave 1, and the third sets isExtinct and Extinct with vertical
		// velocity 1. A fourth hit only takes life to 0 and leaves the velocity unchanged.
		Assert.Equal(1, life.life);
		Assert.False(life.isExtinct);
		life.Hit();
		Assert.True(life.isExtinct && animator.GetBool("Extinct"));
		Assert.Equal(1, player.rigidbody2D.velocity.y, 3);
		life.Hit();
		Assert.Equal(0, life.life);
		Assert.Equal(1, player.rigidbody2D.velocity.y, 3);
	}

	[Fact]
	public void MeteorsComeFromTheEmitterSpinAndHitThePlayer()
	{
		Get<MeteorShowerController>("Meteor shower").maxShowerSize = 3;
		// Waits for three meteors under the cap, then for a new last one. The oldest must be gone,
		// the second kept and the count still 3.
		while (All("Meteor").Count() < 3)
			Engine.Step();
		GameObject oldest = All("Meteor").First(), second = All("Meteor").ElementAt(1), third = All("Meteor").Last();
		while (All("Meteor").Last() == third)
			Engine.Step();
		Assert.DoesNotContain(oldest, Engine.Objects);
		Assert.Contains(second, Engine.Objects);
		Assert.Equal(3, All("Meteor").Count());
		Engine.Step();
		GameObject newest = All("Meteor").Last();
		Assert.Equal(new Vector3(-8, 1.5f, 0), newest.transform.position);
		Assert.Equal(new Vector2(5, 0), newest.rigidbody2D.velocity);
		Quaternion turned = newest.transform.rotation;
		Engine.Step();
		Assert.NotEqual(turned, newest.transform.rotation);
		Assert.True(life.life < 3);
	}

	[Fact]
	public void AMeteorHitsNothingThatIsNotTaggedPlayer()
	{
		player.tag = "Untagged";
		// Only the tag changes, so four seconds of meteors must leave all three lives.
		Engine.Run(4);
		Assert.Equal(3, life.life);
	}

	[Fact]
	public void FloorsAndSkyAreLaidAheadAndDroppedBehindWithNatureDinosAndOneCave()
	{
		Engine.Step();
		GameObject[] floors = All("Floor").ToArray();
		Assert.Equal(4, floors.Length);
		for (int i = 1; i < floors.Length; i++)
			Assert.Equal(floors[i - 1].renderer.bounds.max.x, floors[i].transform.position.x - floors[i].renderer.bounds.size.x / 2, 3);
		Assert.Equal(4, All("Sky").Count());
		GameObject firstCloud = All("Cloud").First();
		Engine.Hold("Horizontal", 1);
		Engine.Hold("Jump", 1);
		List<GameObject> dinos = new List<GameObject>();
		// Runs until a cave appears, failing after 1000 frames. Each new dino must sit at some
		// ledge's x and follow this player.
		for (int frame = 0; !All("Cave").Any(); frame++)
		{
			Assert.True(frame < 1000, "no cave");
			Engine.Step();
			// ToList fixes the set of new dinos before the body adds them to dinos.
			foreach (GameObject dino in Engine.Objects.Where(o => o.GetComponent<DinoFollowController>() != null).Except(dinos).ToList())
			{
				Assert.Contains(All("Ledge"), ledge => ledge.transform.position.x == dino.transform.position.x);
				Assert.Same(player, dino.GetComponent<DinoFollowController>().player);
				dinos.Add(dino);
			}
		}
		Assert.Equal(2, dinos.Count);
		Engine.Run(6);
		Assert.Single(All("Cave"));
		Assert.DoesNotContain(floors[0], Engine.Objects);
		Assert.DoesNotContain(firstCloud, Engine.Objects);
		Assert.NotEmpty(All("Tree"));
		Assert.All(All("Cloud"), cloud => Assert.Equal(new Vector2(2, 0), cloud.rigidbody2D.velocity));
	}

	[Fact]
	public void WithoutClearLastElementsNothingIsDropped()
	{
		// Set before the Step that lays the first pieces, so the first floor and sky must survive
		// ten seconds of running.
		Get<SimpleRunEnvironmentController>("Environment").clearLastElements = false;
		Engine.Step();
		GameObject floor = All("Floor").First(), sky = All("Sky").First();
		Engine.Hold("Horizontal", 1);
		Engine.Hold("Jump", 1);
		Engine.Run(10);
		Assert.Contains(floor, Engine.Objects);
		Assert.Contains(sky, Engine.Objects);
	}

	[Fact]
	public void ADinosaurFollowsOnceThePlayerTouchesItAndStopsWhenExtinct()
	{
		Quiet();
		GameObject dino = (GameObject)Object.Instantiate(Get<SimpleRunEnvironmentController>("Environment").dinosPrefabs[0], new Vector3(6, 0.5f, 0), Quaternion.identity);
		DinoFollowController follow = dino.GetComponent<DinoFollowController>();
		follow.player = player;
		// A floating solid at the dino's spot. Touching it must not set follow; only the player's
		// touch does, once the stranger is gone.
		GameObject stranger = Levels.Body(Levels.Solid(Levels.Box("Stranger", new Vector3(6, 0.5f, 0), new Vector3(1, 1, 0))), 0);
		Engine.Run(0.5f);
		Assert.False(follow.follow);
		Object.Destroy(stranger);
		Engine.Hold("Horizontal", 1);
		Engine.Run(1);
		Assert.True(follow.follow);
		Assert.True(dino.GetComponent<Animator>().GetBool("Running"));
		// Following at maxDistance 3, the dino trails the player by 2.5 to 3.5.
		Assert.InRange(player.transform.position.x - dino.transform.position.x, 2.5f, 3.5f);
		Engine.Hold("Horizontal", 0);
		Engine.Step();
		Assert.False(dino.GetComponent<Animator>().GetBool("Running"));
		Engine.Hold("Horizontal", 1);
		Engine.Run(0.5f);
		dino.GetComponent<PlayerLifeController>().isExtinct = true;
		float x = dino.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(x, dino.transform.position.x);
	}

	[Fact]
	public void TheCameraSitsAtThePlayerPlusItsOffset()
	{
		Engine.Step();
		Engine.Hold("Horizontal", 1);
		Engine.Run(1);
		Assert.Equal(player.transform.position + new Vector3(0, 2, -10), Find("Camera").transform.position);
	}

	[Fact]
	public void GameOverShowsOnceExtinctAndReloadsLevelOneThreeSecondsLater()
	{
		Image image = Get<Image>("Game over");
		Engine.Step();
		Assert.Equal(0, image.color.a);
		life.isExtinct = true;
		Engine.Step();
		Assert.Equal(1, image.color.a);
		// At 2.9 s after extinction the player remains; by 3.1 s level 1 has reloaded.
		Engine.Run(2.9f);
		Assert.Contains(player, Engine.Objects);
		Engine.Run(0.2f);
		Assert.DoesNotContain(player, Engine.Objects);
		Assert.Equal(1, Application.loadedLevel);
		// Looked up again because the reload built a new Game over object, whose image starts
		// hidden.
		Assert.Equal(0, Get<Image>("Game over").color.a);
	}

	[Fact]
	public void CaptionsShowInTheSixthSecondForTheShowTime()
	{
		Quiet();
		Text caption = Get<Text>("Caption");
		Image avatar = Get<Image>("Avatar");
		// Caption timeline from the first frame: hidden at about 5.5 s, shown with the first text
		// by 6.5, still shown by 7.5, hidden by 8.5 and shown again by 12.5.
		Engine.Run(5.5f);
		Assert.Equal(0, caption.color.a);
		Engine.Run(1);
		Assert.Equal(1, caption.color.a);
		Assert.Equal(1, avatar.color.a);
		Assert.Equal("The sky is falling!", caption.text);
		Engine.Run(1);
		Assert.Equal(1, caption.color.a);
		Engine.Run(1);
		Assert.Equal(0, caption.color.a);
		Engine.Run(4);
		Assert.Equal(1, caption.color.a);
		Assert.Contains(caption.text, Get<NarrationController>("Narration").texts);
	}

	[Fact]
	public void NextTextStopsAtTheLastCaptionAndAnEmptyListShowsNothing()
	{
		NarrationController narration = Get<NarrationController>("Narration");
		Quiet();
		// Four calls against three texts: the label must stop on the last one.
		for (int i = 0; i < 4; i++)
			narration.nextText();
		Assert.Equal("The cave is our only hope.", narration.label.text);
		narration.texts = new List<string>();
		Engine.Run(19);
		Assert.Equal(0, narration.label.color.a);
	}

	[Fact]
	public void TheEyeWandersWithinItsCircle()
	{
		Quiet();
		GameObject eye = Find("Eye");
		Vector3 start = eye.transform.position;
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Step();
			Assert.InRange(Vector3.Distance(start, eye.transform.position), 0, 0.6f + 1e-4f);
		}
		Assert.NotEqual(start, eye.transform.position);
	}

	[Fact]
	public void SmokeRisesFromTheTopDriftingRightAndUp()
	{
		Engine.Run(3);
		GameObject[] smoke = All("Smoke").ToArray();
		Assert.Equal(20, smoke.Length);
		Assert.All(smoke, puff => Assert.Equal(new Vector2(2, 1), puff.rigidbody2D.velocity));
		Assert.InRange(Vector3.Distance(Find("Volcano top").transform.position, smoke.Last().transform.position), 0, 0.3f);
	}

	[Fact]
	public void ParticlesAreDrawnOnThePlayerLayer()
	{
		Engine.Step();
		Assert.Equal("Player", Find("Dust").renderer.sortingLayerName);
		Assert.Equal(4, Find("Dust").renderer.sortingOrder);
	}
}
