using UnityEngine;

public class EnemyPunch : MonoBehaviour {
	public Damage damage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider obj){
        if (obj.tag == "Player")
        {
            // Only objects tagged Player are sent TakeDamage, and a missing receiver raises no
            // error.
            obj.SendMessage("TakeDamage", damage, SendMessageOptions.DontRequireReceiver);

        }

		}
}
