using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy shooting. When its wayPoints1 reports the player in range and a ray reaches the player, it
/// fires and drains player health every frame.
/// </summary>
public class active : MonoBehaviour {
GameObject myPlayer;
public bool isRayhit;
RaycastHit hit;
public ParticleSystem bullet_spark;
public AudioClip bulletSound;
RaycastHit rayHit;
bool isFire;
	public int layerMask = 1;
	public float speed = 50.0f;
	

	 void Start()
	{
        bullet_spark.emissionRate = 0;

		// The player must be an active object named "player" when this starts, or Update throws.
		myPlayer = GameObject.Find("player");
		moveRay();

     
	}//start
	
	void Update () {
       
		moveRay();
		
	
	}

    void moveRay()
    {
        Vector3 direction = myPlayer.transform.position - transform.position;
        // The ray starts 1.5 units up so the enemy's feet and the ground do not block it.
        Vector3 myPos = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);//draw ray slightly from top
        if (GetComponent<wayPoints1>().isPlayerInRange == true) // if player is in detecting range
        {
            // Only the player counts as a hit; any other collider in layerMask in the way is cover.
            if (Physics.Raycast(myPos, direction, out rayHit, 1000, layerMask) && rayHit.collider.gameObject == myPlayer)
            {
                

                Debug.DrawRay(myPos, direction); //draw ray from enemy to player
                Debug.Log(rayHit.collider.name);
                if (gameObject.name == "Rifler")
                {

                    GetComponent<Animation>().Play("Fire_standing");
                    bullet_spark.emissionRate = 5;//keep fire low
                    // isFire allows one firing coroutine at a time; that coroutine clears it after
                    // its shot, which sounds only while sound is on.
                    if (!isFire)
                    {
                        StartCoroutine(firing());
                        isFire = !isFire;
                    }
                    // Damage is per frame: 0.05 for soldiers and 0.10 for vehicles. At 60 fps a
                    // rifleman takes 3 health a second.
                    GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 0.05f); // decrease health of player
                }
                else if (gameObject.name == "Gunner")
                {
                    if (!isFire)
                    {
                        StartCoroutine(firing());
                        isFire = !isFire;
                    }
                    GetComponent<Animation>().Play("MG_Fire_walk");
                    bullet_spark.emissionRate = 5;//keep fire low
                    GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 0.05f); // decrease health of player
                }
                else if (gameObject.name == "Jeep")
                {
                    Debug.Log("Jeep");
                    GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 0.10f); // decrease health of player
                    bullet_spark.emissionRate = 5;//keep fire low
                }
                else if (gameObject.name == "Model_Helicopters_Transport")
                {
                    GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 0.10f); // decrease health of player
                    bullet_spark.emissionRate = 5;//keep fire low
                }
            }
        }//if
        else
        {
            if (gameObject.name == "Rifler")
            {
                // Riflemen run on levels 4 to 6 and walk otherwise.
                if (PlayerPrefs.GetInt("myLevel") == 4 || PlayerPrefs.GetInt("myLevel") == 5 || PlayerPrefs.GetInt("myLevel") == 6)
                {
                    GetComponent<Animation>().Play("Run");
                    
                }
                else 
                {
                    GetComponent<Animation>().Play("Walking");
                }
                bullet_spark.emissionRate = 5;//keep fire low
            }

            else if (gameObject.name == "Gunner")
            {
                if (PlayerPrefs.GetInt("myLevel") == 5 && gameObject.name == "Gunner")
                {
                    GetComponent<Animation>().Play("Walking"); 
                }
                else if (PlayerPrefs.GetInt("myLevel") == 4 || PlayerPrefs.GetInt("myLevel") == 6)
                    
                {
                    GetComponent<Animation>().Play("MG_run"); 
                }
                else
                {
                    GetComponent<Animation>().Play("Walking");
                }
                
            }
        // This runs after the branches above, so the emission rate of 5 they set is always
        // replaced with 0 while out of range.
        bullet_spark.emissionRate = 0;//keep fire off
        }

    }//moveRay


    IEnumerator firing()
    {
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetInt("sound") == 1)
        {

            GetComponent<AudioSource>().PlayOneShot(bulletSound);
        }
        isFire = !isFire;
    }
    }
