/*
 * Drives the three levels of mission 1. On enable it shows a loading screen and an interstitial
 * and waits 7 seconds. It then activates the saved level, writes its brief and title, spawns
 * enemies at every object tagged SpawnPoints and freezes time. Kills are counted through TempFunc,
 * and the level completes when the count reaches the number of spawn points. NextMission stores
 * the next level number in PlayerPrefs and reloads scene 0, where Start reads it back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MIssion1Manager : MonoBehaviour {
	public GameObject CrabPrefab;
	public GameObject AntsPrefab;
	public GameObject Boss;
	public GameObject BreifSubLevel;
	public Text Breif;
	public GameObject PainFade;
	public Text HeadTitle;
	public GameObject LevelCompletePanel;
	public GameObject[] SpawnPoints;
	public GameObject[] Levels;

	public int LevelNo=1;
	public int totalKill;
	public UIController UIControl;
	public GameObject Loading;
	public Text Missiontext;
	void Start () {
		UIControl=GameObject.Find("UIController").GetComponent<UIController>();
		// Unity calls OnEnable before Start, so the coroutine is already waiting when this runs;
		// the level is read well before SelectLevel needs it 7 seconds later.
		LevelNo=PlayerPrefs.GetInt("Mission1Level",1);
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
		// WaitForSeconds counts scaled time, so this wait only elapses while Time.timeScale is
		// above zero.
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
		// A LevelNo outside 1 to 3 activates no level and spawns nothing, yet time is still frozen
		// below.
		switch(LevelNo)
		{
		case 1:
			Levels[0].SetActive(true);
			Breif.text="There are few Robots in the city creating Havoc Killing Innocents people, Destroy all the bots";
			HeadTitle.text="Level 1";
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			for(int i=0;i<SpawnPoints.Length;i++)
			{

				Instantiate(CrabPrefab,SpawnPoints[i].transform.position,Quaternion.identity);
			}
			break;
		case 2:
			Levels[1].SetActive(true);
			Breif.text="Find The Extracting Ship (Enemies Surrounding the Ship)";
			HeadTitle.text="Level 2";
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			for(int i=0;i<SpawnPoints.Length;i++)
			{
				Instantiate(AntsPrefab,SpawnPoints[i].transform.position,Quaternion.identity);
			}
		
			break;
		case 3:
			Levels[2].SetActive(true);
			Breif.text="Eliminate the Boss and Destroy the Ship";
			HeadTitle.text="Level 3";
			SpawnPoints=GameObject.FindGameObjectsWithTag("SpawnPoints");
			for(int i=0;i<SpawnPoints.Length;i++)
			{
				// The first spawn point returned gets the Boss and the rest get ants; with 5
				// points that is 1 boss and 4 ants, so 5 kills complete the level.
				if(i==0){
					Instantiate(Boss,SpawnPoints[i].transform.position,Quaternion.identity);
				}
				else
				{
					Instantiate(AntsPrefab,SpawnPoints[i].transform.position,Quaternion.identity);
				}

			}
			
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
		// The test is equality, so completion fires once, on the kill that matches the number of
		// enemies spawned.
		if(totalKill==SpawnPoints.Length){
			UIControl.LevelComplete();
			print("Level Complete");
		}
	}
	public void NextMission()
	{
		if(LevelNo==3)
		
		{
			LevelNo=1;
			Missiontext.text="MISSION COMPLETE";
			PlayerPrefs.SetInt("Mission1Level",LevelNo);
			Application.LoadLevel(0);
		}
		else
		{
			
			LevelNo++;
			Instantiate(PainFade);
			PlayerPrefs.SetInt("Mission1Level",LevelNo);
			Application.LoadLevel(0);
		}
	}
}
