using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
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
		scene.Buttons.Accept();
		Scene.Step(0.5f);
		Assert.False(mission.enabled || scene.Manager.enabled);

		scene.Accept(mission.gameObject);
		Assert.False(mission.GetComponent<MissionTrigger>().MissionPanel.activeSelf);
		Assert.False(mission.Loading.activeSelf);
		Assert.True(mission.BreifSubLevel.activeSelf);
		Assert.Equal("Level 2", mission.HeadTitle.text);
		Assert.Equal(0, Time.timeScale);
		Assert.False(scene.Manager.enabled);
		Assert.False(scene.Manager.Loading.activeSelf);
	}

	[Fact]
	public void EnteringTheTriggerShowsTheMissionPanelAndLoadingWaitsSevenSeconds()
	{
		var scene = new Mission1Scene();
		Mission1Scene.Touch(scene.Manager.gameObject, "OnTriggerEnter", scene.Player);
		Assert.Equal(1, AcceptButton.MissionNo);
		Assert.True(scene.Manager.GetComponent<MissionTrigger>().MissionPanel.activeSelf);
		scene.Buttons.Accept();
		Mission1Scene.Run(6.5f);
		Assert.True(scene.Manager.Loading.activeSelf);
		Assert.False(scene.Manager.BreifSubLevel.activeSelf);
		Mission1Scene.Run(0.5f);
		Assert.False(scene.Manager.Loading.activeSelf);
		Assert.True(scene.Manager.BreifSubLevel.activeSelf);
	}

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
		scene.Manager.Missiontext.text = "";
		scene.Manager.TempFunc();
		scene.Manager.TempFunc();
		Assert.False(scene.LevelCompletePanel.activeSelf);
		scene.Manager.TempFunc();
		Assert.True(scene.LevelCompletePanel.activeSelf);

		Application.loadedLevel = 1;
		scene.Buttons.NextButton();
		Assert.Equal(next, PlayerPrefs.GetInt("Mission1Level"));
		Assert.Equal(text, scene.Manager.Missiontext.text);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("Player"));
	}

	[Theory]
	[InlineData(1, 5)]
	[InlineData(2, 6)]
	[InlineData(3, 4)]
	public void Mission2CompletesAtItsLevelsEnemyCount(int level, int kills)
	{
		PlayerPrefs.SetInt("Mission2Level", level);
		PlayerPrefs.SetInt("Level1Mission2", 1);
		var scene = new Mission1Scene();
		var mission = Mission<Mission2Manager>(scene, 2);
		scene.Accept(mission.gameObject);
		for (int i = 1; i < kills; i++) mission.TempFunc();
		Assert.False(scene.LevelCompletePanel.activeSelf);
		mission.TempFunc();
		Assert.True(scene.LevelCompletePanel.activeSelf);
	}

	[Fact]
	public void Mission2PlaysScene2OnlyOnTheFirstRunOfLevel1UntilTheMissionIsComplete()
	{
		var scene = new Mission1Scene();
		scene.Accept(Mission<Mission2Manager>(scene, 2).gameObject);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Mission2"));

		Application.loadedLevel = 1;
		Time.timeScale = 1;
		scene = new Mission1Scene();
		scene.Accept(Mission<Mission2Manager>(scene, 2).gameObject);
		Assert.Equal(1, Application.loadedLevel);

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
	public void Mission3Level1PutsABossOnEverySpawnPointAndCompletesAtTwoKills()
	{
		var scene = new Mission1Scene();
		var mission = Mission<Mission3Manager>(scene, 3);
		scene.Accept(mission.gameObject);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Boss").Length);
		mission.TempFunc();
		Assert.False(scene.LevelCompletePanel.activeSelf);
		mission.TempFunc();
		Assert.True(scene.LevelCompletePanel.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheLoadedSceneAndMainMenuLoadsScene0()
	{
		var scene = new Mission1Scene();
		Application.loadedLevel = 3;
		scene.Buttons.Restart();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Null(GameObject.Find("Player"));
		scene.Buttons.MainMenu();
		Assert.Equal(0, Application.loadedLevel);
	}
}
