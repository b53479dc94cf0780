/*
 * Drives an enemy that chases the player on a NavMesh once within 10 units. Inside the agent's
 * stopping distance it stops and turns its laser on, or plays an attack if tagged Boss. Health is
 * held as the z scale of the health object, shrunk by each Weapon or Shurikan hit. A hit that
 * lands when z is already at or below zero triggers death. A coroutine then waits three seconds,
 * notifies the mission manager, removes the minimap item and destroys the enemy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrabRobot : MonoBehaviour
{

    public UnityEngine.AI.NavMeshAgent nav;
    public Animation anim;
    private float distance;
    public Transform Player;
    public GameObject Lazer;
    public GameObject health;
    public int totalKill;
    public float hitAmount;
    public bool Caught;
    public GameObject M1;
    public bool isDead;
    bool onced = true;

    void Start()
    {
        M1 = GameObject.FindGameObjectWithTag("MissionManager");
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        // Fetches our player
        nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
        GetComponent<AudioSource>().enabled = false;
    }

    void Update()
    {
        distance = Vector3.Distance(transform.position, Player.position);
        // Checks the distance between the enemy & player
        if (isDead == false && distance < 10)
        {
            WalkAi();
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (isDead == false)
        {
            // Checks for any collision
            if (obj.tag == "Weapon" || obj.tag == "Shurikan")
            {
                // Checks whether hit by Bullet or not
                if (health.transform.localScale.z <= 0)
                {
                    // Checks for Dying Status
                    if (gameObject.tag == "Boss")
                    {
                        anim.Play("Death_1");
                    }
                    else
                    {
                        anim.Play("Death");
                        Lazer.SetActive(false);
                    }
                    GetComponent<AudioSource>().enabled = false;
                    nav.Stop();
                    // isDead makes later hits do nothing and stops Update from calling WalkAi
                    // during the three-second wait before destruction.
                    isDead = true;
                    StartCoroutine("Deaths");
                }
                else if(obj.tag == "Shurikan"){
					// A shuriken always removes exactly 1 from z, while other weapons remove
					// hitAmount: with z at 5 and hitAmount 2, weapon hits take it to 3, 1, then
					// -1, and the fourth hit kills.
					health.transform.localScale -= new Vector3(0, 0, 1);
					}
					else{
						health.transform.localScale -= new Vector3(0, 0, hitAmount);
				}


            }
        }
    }

    IEnumerator Deaths()
    {
        yield return new WaitForSeconds(3);
        M1.SendMessage("TempFunc", SendMessageOptions.DontRequireReceiver);
        GetComponent<bl_MiniMapItem>().DestroyItem(true);
        Destroy(gameObject);
    }

    // NAV MESH AI WALK FUNCTION
    void WalkAi()
    {

        if (distance < nav.stoppingDistance)
        {
            if (gameObject.tag == "Boss")
            {
                anim.Play("Attack_1");
            }
            else
            {
                anim.Play("Idle");
                if (onced)
                {
                    onced = false;
                }


                Lazer.SetActive(true);
            }
            GetComponent<AudioSource>().enabled = false;
            nav.Stop();
        }
        else
        {
            GetComponent<AudioSource>().enabled = true;
            if (gameObject.tag == "Boss")
            {
                anim.Play("Run");
            }
            else
            {
                Lazer.SetActive(false);
                onced = true;
                anim.Play("Walk");
            }
            nav.Resume();
            nav.SetDestination(Player.transform.position);
        }
    }
}
