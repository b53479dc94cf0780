/*
 * Routes UI button presses to one of three mission objects chosen by the static MissionNo.
 * MissionNo is shared by all instances and must be set elsewhere first; any value other than 1, 2
 * or 3 makes Accept and NextButton do nothing. Restart reloads the current scene, and MainMenu
 * loads build index 0.
 */
using UnityEngine;

public class AcceptButton : MonoBehaviour {
	public static int MissionNo;
	public GameObject m1,m2,m3;
	// Use this for initialization
	void Start () {
		print(MissionNo+" Mission NO");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Accept()
    {
		if(MissionNo==1){
			m1.GetComponent<MissionTrigger>().Accept();
		}
		if(MissionNo==2){
			m2.GetComponent<MissionTrigger>().Accept();
		}
		if(MissionNo==3){
			m3.GetComponent<MissionTrigger>().Accept();
		}
    }
	public void NextButton()
    {
		if(MissionNo==1){
			m1.GetComponent<MIssion1Manager>().NextMission();
		}
		if(MissionNo==2){
			m2.GetComponent<Mission2Manager>().NextMission();
		}
		if(MissionNo==3){
			m3.GetComponent<Mission3Manager>().NextMission();
		}
	}
	public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
	}
	public void MainMenu()
    {
        Application.LoadLevel(0);
	}
}
