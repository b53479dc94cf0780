/*
 * Runs mission 2 with a 7-second loading wait and an interstitial, then activates the saved level
 * with its brief and title and freezes time. Each level fixes its own TotalEnemies (5, 6 or 4)
 * rather than counting spawn points, and only level 2 spawns guards here, one at each spawn point.
 * Level 1 requests scene 2 the first time it is reached, tracked by the Level1Mission2 PlayerPrefs
 * flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mission2Manager : MonoBehaviour {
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
	public GameObject Loading;
	public int LevelNo=1;
	public UIController UIControl;
	public Text Missiontext;
	public int TotalEnemies;
	// Use this for initialization
	void Start () {
		UIControl=GameObject.Find("UIController").GetComponent<UIController>();
		LevelNo=PlayerPrefs.GetInt("Mission2Level",1);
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
			TotalEnemies=5;
			// When the flag is 0, scene 2 is requested, but the rest of this case still runs and
			// sets the flag to 1, so later entries skip the redirect.
			if(PlayerPrefs.GetInt("Level1Mission2",0)==0)
			{
				Application.LoadLevel(2);
			}
			Levels[0].SetActive(true);
			PlayerPrefs.SetInt("Level1Mission2",1);
			Breif.text="Get Inside The House And Find Alex";
			HeadTitle.text="Level 1";
			break;
		case 2:
			TotalEnemies=6;
			Levels[1].SetActive(true);
			Breif.text="Ceo is Hidding in the Park Get Him and Kill all the Security Guards";
			HeadTitle.text="Level 2";
			// The player is placed at StartPoint before the guards are spawned.
			GameObject.FindGameObjectWithTag("Player").transform.position=StartPoint.transform.position;
			
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			for(int i=0;i<SpawnPoints.Length;i++)
			{
				Instantiate(SecurityGuards,SpawnPoints[i].transform.position,Quaternion.identity);
			}
		
			break;
		case 3:
			TotalEnemies=4;
			// Level 3 moves the player and gathers spawn points but instantiates nothing here; its
			// count of 4 does not depend on anything spawned in this method.
			GameObject.FindGameObjectWithTag("Player").transform.position=StartPoint.transform.position;
			Levels[2].SetActive(true);
			Breif.text="Eliminate the Boss ";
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
		if(totalKill==TotalEnemies){
			UIControl.LevelComplete();
			print("Level Complete");
		}
	}
	public void NextMission()
	{
		if(LevelNo==3)
		
		{
			
			// Clearing the flag makes level 1 request scene 2 again on the next run of this
			// mission.
			PlayerPrefs.SetInt("Level1Mission2",0);
			LevelNo=1;
			Missiontext.text="MISSION COMPLETE";
			PlayerPrefs.SetInt("Mission2Level",LevelNo);
			Application.LoadLevel(0);
		}
		else
		{
			
			LevelNo++;
			Instantiate(PainFade);
			PlayerPrefs.SetInt("Mission2Level",LevelNo);
			Application.LoadLevel(0);
		}
	}
}
