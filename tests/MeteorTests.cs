using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MeteorTests
{
	[Fact]
	public void AMeteorThatTouchesThePlayerMakesItExtinct()
	{
		Engine.Reset();
		GameObject player = new GameObject { tag = "Player" };
		PlayerLifeController life = player.AddComponent<PlayerLifeController>();
		life.life = 1;
		life.skeleton = player.AddComponent<Skeleton>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>().gravityScale = 0;
		player.AddComponent<BoxCollider2D>();

		GameObject meteor = Engine.Prefab(new GameObject());
		meteor.AddComponent<MeteorController>();
		meteor.AddComponent<ShowerElementCollisionController>();
		meteor.AddComponent<Rigidbody2D>().gravityScale = 0;
		meteor.AddComponent<BoxCollider2D>();
		GameObject emitter = new GameObject();
		emitter.transform.position = new Vector3(-3, 0, 0);
		emitter.AddComponent<Rigidbody2D>().gravityScale = 0;
		MeteorShowerController shower = emitter.AddComponent<MeteorShowerController>();
		shower.showerElementPrefab = meteor;
		shower.showerIntensivity = 1;

		Engine.Run(2);

		Assert.True(life.isExtinct);
		Assert.True(player.GetComponent<Animator>().GetBool("Extinct"));
	}
}
