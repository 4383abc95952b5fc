/*
 * Keeps an enemy on the terrain surface every frame. When damage takes hp below zero, it reports
 * one kill to GameManager and swaps in a random corpse.
 */
using UnityEngine;

public class MoveOnTerrian : MonoBehaviour {
public int hp;
    public GameObject[] deadBody;
    bool isDead;
    void Start()
    {
        isDead = false;
    }

	// Update is called once per frame
	void Update () {
		Vector3 newpos=transform.position;
		// SampleHeight is measured from the terrain's origin, so the terrain's own y is added.
		newpos.y=Terrain.activeTerrain.SampleHeight(transform.position) + Terrain.activeTerrain.transform.position.y;
		transform.position=newpos;
	
	}
   void ApplyDamage(int damage)
   {
       hp = hp - damage;
       // The test is strictly below zero: hp 10 hit by 10 leaves 0 and the enemy alive.
       if (hp < 0)
       {
           if (isDead) return;
           isDead = true;
           GameObject.Find("GameManager").SendMessage("TotalKill",1);
           Instantiate(deadBody[Random.Range(0,deadBody.Length)], gameObject.transform.position, gameObject.transform.localRotation);
           Destroy(gameObject);
       }
   }
}
