/*
 * Drives missions through Mission1Scene the way a player would: entering a trigger, pressing the
 * AcceptButton buttons, letting frames run and calling TempFunc in place of each kill. PlayerPrefs
 * are set first to pick the mission level under test. The assertions read the resulting panels,
 * texts, spawned robots, saved prefs and loaded scene index.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	/// <summary>
	/// Adds what missions 2 and 3 need beyond Mission1Scene.Mission: a guard prefab kept out of the
	/// scene and a start point. It also hooks the mission's object to the Accept button's m2 or m3;
	/// any number other than 2 goes to m3.
	/// </summary>
	static T Mission<T>(Mission1Scene scene, int number) where T : MonoBehaviour, new()
	{
		dynamic mission = scene.Mission<T>(number);
		mission.SecurityGuards = Scene.Prefab(new GameObject("Guard") { tag = "Enemy" });
		mission.StartPoint = new GameObject("StartPoint");
		if (number == 2) scene.Buttons.m2 = mission.gameObject;
		else scene.Buttons.m3 = mission.gameObject;
		return mission;
	}

	[Fact]
	public void AcceptStartsOnlyTheMissionWhoseTriggerThePlayerEntered()
	{
		PlayerPrefs.SetInt("Mission2Level", 2);
		var scene = new Mission1Scene();
		var mission = Mission<Mission2Manager>(scene, 2);
		var panel = mission.GetComponent<MissionTrigger>().MissionPanel;
		// Accept is pressed before any trigger was entered, so neither manager may be enabled
		// after a frame.
		scene.Buttons.Accept();
		Scene.Step(0.5f);
		Assert.False(mission.enabled || scene.Manager.enabled);

		Mission1Scene.Touch(mission.gameObject, "OnTriggerEnter", scene.Player);
		Assert.True(panel.activeSelf);
		scene.Buttons.Accept();
		Assert.False(panel.activeSelf);
		// Run(6.5) is 13 half-second frames. The loading panel must still be up then and gone one
		// frame later, so the briefing appears between 6.5 and 7 seconds after Accept.
		Mission1Scene.Run(6.5f);
		Assert.True(mission.Loading.activeSelf);
		Assert.False(mission.BreifSubLevel.activeSelf);
		Mission1Scene.Run(0.5f);
		Assert.False(mission.Loading.activeSelf);
		Assert.True(mission.BreifSubLevel.activeSelf);
		Assert.Equal("Level 2", mission.HeadTitle.text);
		// The briefing freezes time. Mission 1's manager, whose trigger was never entered, stays
		// disabled with its loading hidden.
		Assert.Equal(0, Time.timeScale);
		Assert.False(scene.Manager.enabled);
		Assert.False(scene.Manager.Loading.activeSelf);
	}

	/// <summary>
	/// Spawn points sit at x = -3, 0 and 3, so sorting by x gives a fixed order; on level 3 the
	/// boss takes the point at -3 and ants take the others.
	/// </summary>
	[Theory]
	[InlineData(1, "Crab@-3,Crab@0,Crab@3", "Destroy all the bots")]
	[InlineData(2, "Ants@-3,Ants@0,Ants@3", "Find The Extracting Ship")]
	[InlineData(3, "Boss@-3,Ants@0,Ants@3", "Eliminate the Boss")]
	public void Mission1SpawnsEachLevelsRobotsOnTheSpawnPoints(int level, string robots, string briefing)
	{
		PlayerPrefs.SetInt("Mission1Level", level);
		var scene = new Mission1Scene();
		scene.Accept(scene.Manager.gameObject);
		var spawned = GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Boss"));
		Assert.Equal(robots, string.Join(",", spawned.OrderBy(r => r.transform.position.x).Select(r => r.name + "@" + r.transform.position.x)));
		Assert.Contains(briefing, scene.Manager.Breif.text);
		Assert.Equal("Level " + level, scene.Manager.HeadTitle.text);
		Assert.True(scene.Manager.Levels[level - 1].activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(1, 2, "")]
	[InlineData(3, 1, "MISSION COMPLETE")]
	public void Mission1CompletesAtTheSpawnCountAndNextSavesTheNextLevel(int level, int next, string text)
	{
		PlayerPrefs.SetInt("Mission1Level", level);
		var scene = new Mission1Scene();
		scene.Accept(scene.Manager.gameObject);
		// Cleared so the assertion shows only what Next writes: nothing after level 1, MISSION
		// COMPLETE after level 3.
		scene.Manager.Missiontext.text = "";
		// TempFunc stands in for a kill; the panel must appear on the third call, matching the
		// three spawn points.
		scene.Manager.TempFunc();
		scene.Manager.TempFunc();
		Assert.False(scene.LevelCompletePanel.activeSelf);
		scene.Manager.TempFunc();
		Assert.True(scene.LevelCompletePanel.activeSelf);

		// Set to 1 so the check for 0 shows that Next really loads scene 0; that load empties the
		// scene, so the player is gone.
		Application.loadedLevel = 1;
		scene.Buttons.NextButton();
		Assert.Equal(next, PlayerPrefs.GetInt("Mission1Level"));
		Assert.Equal(text, scene.Manager.Missiontext.text);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("Player"));
	}

	/// <summary>
	/// Each row gives the kills that complete that level. With bosses = 3, mission 3's level 1 puts
	/// three Boss-tagged robots in the scene and still completes at the second kill.
	/// </summary>
	[Theory]
	[InlineData(2, 1, 5, 0)]
	[InlineData(2, 2, 6, 0)]
	[InlineData(2, 3, 4, 0)]
	[InlineData(3, 1, 2, 3)]
	public void Missions2And3CompleteAtTheLevelsEnemyCount(int number, int level, int kills, int bosses)
	{
		PlayerPrefs.SetInt("Mission" + number + "Level", level);
		// This marks mission 2's first run of level 1 as done. Otherwise mission 2 would load
		// scene 2, which empties the scene mid-test.
		PlayerPrefs.SetInt("Level1Mission2", 1);
		var scene = new Mission1Scene();
		var mission = number == 2 ? (dynamic)Mission<Mission2Manager>(scene, 2) : Mission<Mission3Manager>(scene, 3);
		scene.Accept(mission.gameObject);
		Assert.Equal(bosses, GameObject.FindGameObjectsWithTag("Boss").Length);
		for (int i = 1; i < kills; i++) mission.TempFunc();
		Assert.False(scene.LevelCompletePanel.activeSelf);
		mission.TempFunc();
		Assert.True(scene.LevelCompletePanel.activeSelf);
	}

	[Fact]
	public void Mission2PlaysScene2OnlyOnTheFirstRunOfLevel1UntilTheMissionIsComplete()
	{
		// Mission 3 runs first, yet mission 2's first run still loads scene 2 afterwards, so
		// mission 3 leaves the first-run flag at 0.
		var scene = new Mission1Scene();
		scene.Accept(Mission<Mission3Manager>(scene, 3).gameObject);
		// The briefing sets timeScale to 0, and Step advances the clock by seconds times
		// timeScale. Without this reset, the next scene's loading wait would never end.
		Time.timeScale = 1;
		scene = new Mission1Scene();
		scene.Accept(Mission<Mission2Manager>(scene, 2).gameObject);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Mission2"));

		// With the flag now 1, a second run must stay in scene 1.
		Application.loadedLevel = 1;
		Time.timeScale = 1;
		scene = new Mission1Scene();
		scene.Accept(Mission<Mission2Manager>(scene, 2).gameObject);
		Assert.Equal(1, Application.loadedLevel);

		// Finishing level 3 and pressing Next clears the flag, wraps the level back to 1 and shows
		// MISSION COMPLETE.
		PlayerPrefs.SetInt("Mission2Level", 3);
		Time.timeScale = 1;
		scene = new Mission1Scene();
		var mission = Mission<Mission2Manager>(scene, 2);
		scene.Accept(mission.gameObject);
		scene.Buttons.NextButton();
		Assert.Equal(0, PlayerPrefs.GetInt("Level1Mission2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission2Level"));
		Assert.Equal("MISSION COMPLETE", mission.Missiontext.text);
	}

	[Fact]
	public void RestartReloadsTheLoadedSceneAndMainMenuLoadsScene0()
	{
		var scene = new Mission1Scene();
		Application.loadedLevel = 3;
		// Restart loads the scene index already loaded, which empties the scene.
		scene.Buttons.Restart();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Null(GameObject.Find("Player"));
		scene.Buttons.MainMenu();
		Assert.Equal(0, Application.loadedLevel);
	}
}
