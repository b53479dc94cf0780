// The start: plays Unity's part for mission 1. Unity is not on this machine and no scene file is
// written, so the scene is built here from the real scripts; this program runs its frames and does
// what physics and the player's hands would.
using System;
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

var scene = new Mission1Scene();
Console.WriteLine("Player walks into mission 1's trigger and presses Accept");
scene.Accept(scene.Manager.gameObject);
var manager = scene.Manager;
Console.WriteLine("Briefing: " + manager.HeadTitle.text + ": " + manager.Breif.text + " (timeScale " + Time.timeScale + ")");
var robots = GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Boss")).ToList();
Console.WriteLine("Robots spawned: " + string.Join(", ", robots.Select(r => r.name + " at " + r.transform.position)));

Console.WriteLine("Briefing closed");
manager.BreifSubLevel.SetActive(false);
Time.timeScale = 1;
Scene.Step(0.5f);
Console.WriteLine("Player stands by the robots: " + robots.Count(r => r.GetComponent<CrabRobot>().Lazer.activeSelf) + " lasers on");
foreach (var robot in robots)
{
	var crab = robot.GetComponent<CrabRobot>();
	int hits = 0;
	for (; !crab.isDead; hits++)
		Mission1Scene.Touch(robot, "OnTriggerEnter", scene.Weapon);
	Console.WriteLine("Killed " + robot.name + " with " + hits + " Weapon hits");
}
Mission1Scene.Run(3);
Console.WriteLine("Kills: " + manager.totalKill + ", level complete panel shown: " + scene.LevelCompletePanel.activeSelf);
scene.Buttons.NextButton();
Console.WriteLine("Next pressed: Mission1Level " + PlayerPrefs.GetInt("Mission1Level") + " saved, scene " + Application.loadedLevel + " loaded");

/// <summary>Mission 1's scene as the editor would hold it: the player, the UI and the mission.</summary>
public class Mission1Scene
{
	public readonly GameObject Player, Weapon, LevelCompletePanel;
	public readonly MIssion1Manager Manager;
	public readonly AcceptButton Buttons;

	public Mission1Scene()
	{
		Player = new GameObject("Player") { tag = "Player" };
		Player.AddComponent<Collider>();
		var character = Player.AddComponent<vCharacter>();
		character.maxHealth = character.currentHealth = 100;
		Weapon = new GameObject("Sword") { tag = "Weapon" };
		Weapon.AddComponent<Collider>();
		LevelCompletePanel = Hidden("LevelCompletePanel");
		new GameObject("UIController").AddComponent<UIController>().LevelCompletePanel = LevelCompletePanel;
		foreach (var x in new[] { -3, 0, 3 })
			new GameObject("SpawnPoint") { tag = "SpawnPoints" }.transform.position = new Vector3(x, 0, 4);

		Manager = Mission<MIssion1Manager>(1);
		Manager.CrabPrefab = Robot("Crab", "Enemy");
		Manager.AntsPrefab = Robot("Ants", "Enemy");
		Buttons = new GameObject("AcceptButton").AddComponent<AcceptButton>();
		Buttons.m1 = Manager.gameObject;
	}

	/// <summary>A mission's object: its trigger, and its manager, disabled until accepted.</summary>
	public T Mission<T>(int number) where T : MonoBehaviour, new()
	{
		var mission = new GameObject("Mission" + number) { tag = "MissionManager" };
		dynamic manager = mission.AddComponent<T>();
		manager.enabled = false;
		manager.Loading = Hidden("Loading");
		manager.BreifSubLevel = Hidden("BreifSubLevel");
		manager.Breif = new GameObject("Breif").AddComponent<Text>();
		manager.HeadTitle = new GameObject("HeadTitle").AddComponent<Text>();
		manager.Missiontext = new GameObject("Missiontext").AddComponent<Text>();
		manager.Levels = new[] { Hidden("Level1"), Hidden("Level2"), Hidden("Level3") };
		manager.PainFade = Scene.Prefab(new GameObject("PainFade"));
		manager.Boss = Robot("Boss", "Boss");
		var trigger = mission.AddComponent<MissionTrigger>();
		trigger.MissionNo = number;
		trigger.MissionPanel = Hidden("MissionPanel");
		trigger.Manager = manager;
		return manager;
	}

	/// <summary>A crab robot prefab, with its own health bar and laser.</summary>
	public static GameObject Robot(string name, string tag)
	{
		var robot = new GameObject(name) { tag = tag };
		robot.AddComponent<NavMeshAgent>().stoppingDistance = 6;
		robot.AddComponent<AudioSource>();
		robot.AddComponent<bl_MiniMapItem>();
		var crab = robot.AddComponent<CrabRobot>();
		crab.anim = robot.AddComponent<Animation>();
		crab.hitAmount = 0.5f;
		crab.health = new GameObject("HealthBar");
		crab.Lazer = Hidden("Lazer");
		crab.Lazer.AddComponent<LazerRobot>();
		crab.health.transform.SetParent(robot.transform);
		crab.Lazer.transform.SetParent(robot.transform);
		return Scene.Prefab(robot);
	}

	static GameObject Hidden(string name)
	{
		var obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	/// <summary>Physics' part: sends obj the message of other's collider touching it.</summary>
	public static void Touch(GameObject obj, string message, GameObject other) =>
		obj.SendMessage(message, other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);

	/// <summary>Runs frames of half a second for the given seconds.</summary>
	public static void Run(float seconds)
	{
		for (float time = 0; time < seconds; time += 0.5f)
			Scene.Step(0.5f);
	}

	/// <summary>The player walks into the mission's trigger and presses Accept; the loading runs out.</summary>
	public void Accept(GameObject mission)
	{
		Touch(mission, "OnTriggerEnter", Player);
		Buttons.Accept();
		Run(7);
	}
}
