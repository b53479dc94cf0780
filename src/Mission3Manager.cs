/*
 * Runs mission 3 with a loading wait and an interstitial, then activates the saved level, writes
 * its brief and title, and freezes time. NextMission advances or wraps the level stored under
 * Mission3Level before reloading scene 0. Completion is reached when totalKill equals the fixed
 * TotalEnemies of the current level: 2, 6 or 5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mission3Manager : MonoBehaviour {
	public GameObject SecurityGuards;
	public GameObject Boss;
	public GameObject BreifSubLevel;
	public Text Breif;
	public GameObject StartPoint;
	public GameObject PainFade;
	public Text HeadTitle;
	public GameObject LevelCompletePanel;
		public GameObject[] SpawnPoints;
	public GameObject[] Levels;
	
	public int totalKill;
	public int LevelNo=1;
	public UIController UIControl;
	public int TotalEnemies;
	public GameObject Loading;
	public Text Missiontext;
	// Use this for initialization
	void Start () {
		UIControl=GameObject.Find("UIController").GetComponent<UIController>();
		LevelNo=PlayerPrefs.GetInt("Mission3Level",1);
	}
	void OnEnable()
	{
		StartCoroutine("Wait_for_levels");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator Wait_for_levels()
	{
		
		Loading.SetActive(true);
		ConsoliAds.Instance.ShowInterstitial(2);
		yield return new WaitForSeconds(7f);
		Loading.SetActive(false);
		SelectLevel();

	}
	public void SelectLevel()
	{
		BreifSubLevel.SetActive(true);
		for(int i=0;i<Levels.Length;i++)
		{
			Levels[i].SetActive(false);
		}
		switch(LevelNo)
		{
		case 1:
			// Level 1 places a Boss at every spawn point, while completion needs exactly 2 kills;
			// with 2 spawn points, both bosses must die.
			TotalEnemies=2;
			Levels[0].SetActive(true);
			PlayerPrefs.SetInt("Level1Mission3",1);
			
			
			Breif.text="Get to the Biulding and Find The Scientist";
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
		for(int i=0;i<SpawnPoints.Length;i++)
		{
			Instantiate(Boss,SpawnPoints[i].transform.position,Quaternion.identity);
		}
			
			HeadTitle.text="Level 1";
			break;
		case 2:
			TotalEnemies=6;
			Levels[1].SetActive(true);
			Breif.text="Kill the Guards";
			HeadTitle.text="Level 2";
			GameObject.FindGameObjectWithTag("Player").transform.position=StartPoint.transform.position;
			
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			for(int i=0;i<SpawnPoints.Length;i++)
			{
				Instantiate(SecurityGuards,SpawnPoints[i].transform.position,Quaternion.identity);
			}
		
			break;
		case 3:
			TotalEnemies=5;
			// The player is moved to StartPoint before the level's objects are activated; spawn
			// points are collected, but nothing is spawned for this level.
			GameObject.FindGameObjectWithTag("Player").transform.position=StartPoint.transform.position;
			Levels[2].SetActive(true);
			Breif.text="Find a way to the top of the roof, Mad Scientist is hidding there";
			HeadTitle.text="Level 3";
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			
			break;
		}
		Time.timeScale=0;
	}
	public void TempFunc()
	{
		totalKill++;
		CheckTotalKill();
	}
	public void CheckTotalKill()
	{
		// Since the test is equality, a kill beyond the target does not trigger LevelComplete
		// again.
		if(totalKill==TotalEnemies){
			UIControl.LevelComplete();
			print("Level Complete");
		}
	}
	public void NextMission()
	{
		// After level 3 the stored level returns to 1, so the mission restarts from its first
		// level the next time it is played.
		if(LevelNo==3)
		
		{
			LevelNo=1;
			Missiontext.text="MISSION COMPLETE";
			PlayerPrefs.SetInt("Mission3Level",LevelNo);
			Application.LoadLevel(0);
		}
		else
		{	
			LevelNo++;
			Instantiate(PainFade);
			PlayerPrefs.SetInt("Mission3Level",LevelNo);
			Application.LoadLevel(0);
		}
	}
}
