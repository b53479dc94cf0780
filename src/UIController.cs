using UnityEngine;

/// <summary>
/// Sits on the object named UIController, where the mission managers find it.
/// </summary>
public class UIController : MonoBehaviour {
	public GameObject LevelCompletePanel;

	public void LevelComplete()
	{
		// The panel holds AcceptButton's Next, Restart and Main menu buttons.
		LevelCompletePanel.SetActive(true);
	}
}
