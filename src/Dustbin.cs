using UnityEngine;

public class Dustbin : MonoBehaviour {
	public AudioClip BinClip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag == "Player")
        {
			// Plays once per player collision; overlapping calls can stack.
			GetComponent<AudioSource>().PlayOneShot(BinClip);
        }
    }

}
