/*
 * Checks the robot and item scripts one at a time on objects built by hand. Each test places the
 * player and a robot or item, sends trigger and collision messages as physics would, and steps
 * frames. It then reads positions, animations, audio, health and what is left in the scene. Crab
 * copies Mission1Scene's robot prefab at a distance along z from the origin.
 */
using Invector;
using UnityEngine;
using Xunit;
using static Mission1Scene;

public class RobotTests : SceneTest
{
	static CrabRobot Crab(string tag, float distance) =>
		Object.Instantiate(Robot("Crab", tag), new Vector3(0, 0, distance), Quaternion.identity).GetComponent<CrabRobot>();

	[Theory]
	[InlineData("Enemy", "Walk", "Idle", true)]
	[InlineData("Boss", "Run", "Attack_1", false)]
	public void CrabChasesThePlayerThenStopsAndAttacks(string tag, string chase, string attack, bool lazer)
	{
		// With the player at (1, 0, 0), the crab at z = 12 is about 12.04 away and must not chase.
		// At z = 9 it is about 9.06 away and chases. At z = 3, about 3.16 away and inside the
		// prefab's stopping distance of 6, it attacks.
		Player().transform.position = new Vector3(1, 0, 0);
		var crab = Crab(tag, 12);
		Scene.Step(0.5f);
		Assert.False(crab.anim.IsPlaying(chase));

		crab.transform.position = new Vector3(0, 0, 9);
		Scene.Step(0.5f);
		Assert.True(crab.anim.IsPlaying(chase));
		Assert.Equal(new Vector3(1, 0, 0), crab.nav.destination);
		Assert.False(crab.nav.isStopped);
		Assert.True(crab.GetComponent<AudioSource>().enabled);

		crab.transform.position = new Vector3(0, 0, 3);
		Scene.Step(0.5f);
		Assert.True(crab.anim.IsPlaying(attack));
		Assert.True(crab.nav.isStopped);
		// A robot tagged Enemy turns its laser on when attacking; the boss does not.
		Assert.Equal(lazer, crab.Lazer.activeSelf);
	}

	[Theory]
	[InlineData("Enemy", "Death")]
	[InlineData("Boss", "Death_1")]
	public void CrabTakesHitsDiesAndReportsTheKill(string tag, string death)
	{
		Player();
		var manager = Make("Mission1", "MissionManager").AddComponent<MIssion1Manager>();
		manager.enabled = false;
		// The manager stays disabled so no mission runs; it is here only to count the kill.
		manager.SpawnPoints = new GameObject[2];
		var crab = Crab(tag, 3);
		Scene.Step(0.5f);

		// An untagged rock does nothing. A Weapon hit takes the health bar's z scale from 1 to
		// 0.5, the hitAmount. A Shurikan then takes a full 1.0, down to -0.5, without killing.
		Touch(crab.gameObject, "OnTriggerEnter", Make("Rock"));
		Touch(crab.gameObject, "OnTriggerEnter", Make("Sword", "Weapon"));
		Assert.Equal(0.5f, crab.health.transform.localScale.z);
		Touch(crab.gameObject, "OnTriggerEnter", Make("Star", "Shurikan"));
		Assert.Equal(-0.5f, crab.health.transform.localScale.z);
		Assert.False(crab.isDead);

		// The next Weapon hit kills; later hits leave the bar at -0.5.
		Touch(crab.gameObject, "OnTriggerEnter", Make("Sword", "Weapon"));
		Assert.True(crab.isDead);
		Assert.True(crab.anim.IsPlaying(death));
		Assert.False(crab.Lazer.activeSelf);
		Assert.True(crab.nav.isStopped);
		Touch(crab.gameObject, "OnTriggerEnter", Make("Sword", "Weapon"));
		Assert.Equal(-0.5f, crab.health.transform.localScale.z);

		// The kill is counted and the robot removed only between 2.5 and 3 seconds of frames after
		// the killing hit.
		Run(2.5f);
		Assert.Equal(0, manager.totalKill);
		Assert.NotNull(GameObject.FindGameObjectWithTag(tag));
		Run(0.5f);
		Assert.Equal(1, manager.totalKill);
		Assert.Null(GameObject.FindGameObjectWithTag(tag));
	}

	[Fact]
	public void LazerFacesThePlayerEachFrame()
	{
		var player = Player();
		// The laser sits at the origin, so its forward is the normalized direction to the player:
		// (0, 0, -2) gives (0, 0, -1).
		var lazer = Make("Lazer").AddComponent<LazerRobot>();
		player.transform.position = new Vector3(0, 0, -2);
		Scene.Step(0.5f);
		Assert.Equal(new Vector3(0, 0, -1), lazer.transform.forward);
		player.transform.position = new Vector3(3, 0, 0);
		Scene.Step(0.5f);
		Assert.Equal(new Vector3(1, 0, 0), lazer.transform.forward);
	}

	[Fact]
	public void ShurikanIsGoneFourSecondsAfterItSpawns()
	{
		Make("Star", "Shurikan").AddComponent<DestroyShurikan>();
		// The first frame puts the clock at 0.5, and Run(3.5) brings it to 4.0. The star must
		// still be there then and gone at 4.5.
		Scene.Step(0.5f);
		Run(3.5f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Shurikan"));
		Scene.Step(0.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("Shurikan"));
	}

	[Fact]
	public void DustbinSoundsOnlyWhenThePlayerCollides()
	{
		var player = Player().gameObject;
		var bin = Make("Dustbin");
		var audio = bin.AddComponent<AudioSource>();
		var dustbin = bin.AddComponent<Dustbin>();
		dustbin.BinClip = new AudioClip();
		// A crate bumping the bin plays nothing; only the player's collision plays BinClip, once.
		bin.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("Crate") }, SendMessageOptions.DontRequireReceiver);
		Assert.Empty(audio.played);
		bin.SendMessage("OnCollisionEnter", new Collision { gameObject = player }, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { dustbin.BinClip }, audio.played);
	}

	[Fact]
	public void PunchDamagesOnlyThePlayer()
	{
		var player = Player();
		var dummy = Make("Dummy").AddComponent<vCharacter>();
		dummy.currentHealth = 100;
		var punch = Make("Fist").AddComponent<EnemyPunch>();
		punch.damage = new Damage { value = 15 };
		// The dummy has a vCharacter but not the Player tag, so only the player loses health: 100
		// - 15 = 85.
		Touch(punch.gameObject, "OnTriggerEnter", dummy.gameObject);
		Touch(punch.gameObject, "OnTriggerEnter", player.gameObject);
		Assert.Equal(100, dummy.currentHealth);
		Assert.Equal(85, player.currentHealth);
	}

	[Fact]
	public void HealthItemHealsThePlayerUpToMaxHealth()
	{
		var player = Player(95);
		var item = Make("Medkit").AddComponent<vHealthItem>();
		item.value = 10;
		item.Heal = new GameObject("Heal");
		item.Heal.SetActive(false);
		// 95 + 10 is capped at maxHealth 100 and the Heal effect shows. Staying at full health
		// prints the message instead, and leaving hides the effect.
		Touch(item.gameObject, "OnTriggerStay", player.gameObject);
		Assert.Equal(100, player.currentHealth);
		Assert.True(item.Heal.activeSelf);

		Assert.Contains("Health is Full", Output(() => Touch(item.gameObject, "OnTriggerStay", player.gameObject)));
		Touch(item.gameObject, "OnTriggerExit", player.gameObject);
		Assert.False(item.Heal.activeSelf);
	}
}
