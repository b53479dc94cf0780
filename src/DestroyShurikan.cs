using UnityEngine;
using System.Collections;

public class DestroyShurikan : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Each thrown star is removed four seconds after it spawns, whether or not it hit.
		StartCoroutine("DestroyLater");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator DestroyLater()
    {
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
	}
}
