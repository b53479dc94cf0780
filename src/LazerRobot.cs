using UnityEngine;

public class LazerRobot : MonoBehaviour {
	public Transform Player;
	// Use this for initialization
	void Start () {
		// The player is looked up once, so a replaced player is not followed.
		Player = GameObject.FindGameObjectWithTag("Player").transform;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-aims at the player every frame.
		transform.LookAt(Player.position);
	
	}
}
