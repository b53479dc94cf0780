using UnityEngine;

/// <summary>
/// Sits on a mission's object beside its manager, which starts disabled so the mission waits for
/// the player to accept it.
/// </summary>
public class MissionTrigger : MonoBehaviour {
	public int MissionNo;
	public GameObject MissionPanel;
	public MonoBehaviour Manager;

	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag == "Player")
		{
			AcceptButton.MissionNo = MissionNo;
			MissionPanel.SetActive(true);
		}
	}
	public void Accept()
	{
		MissionPanel.SetActive(false);
		// The manager's OnEnable starts the loading wait and then the briefing.
		Manager.enabled = true;
	}
}
