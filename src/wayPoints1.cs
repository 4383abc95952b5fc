using UnityEngine;

/// <summary>
/// An enemy's patrol and eyes. isPlayerInRange is true while the object named "player" is within
/// range; out of range the enemy walks its loop of points, in range it turns to the player. With no
/// points (a vehicle that only guards) it only watches.
/// </summary>
public class wayPoints1 : MonoBehaviour {

    public GameObject[] points = new GameObject[0];
    public float range = 40f;
    public float speed = 3f;
    public float stop = 1f;
    public bool isPlayerInRange;
    GameObject player;
    int index = 0;

	void Start () {
        player = GameObject.Find("player");
	}

	void Update () {
        isPlayerInRange = Vector3.Distance(player.transform.position, transform.position) <= range;
        if (points.Length == 0)
        {
            return;
        }
        if (isPlayerInRange)
        {
            transform.rotation = Quaternion.LookRotation(player.transform.position - transform.position);
            return;
        }
        // Same loop as JetAI: the next point once within the stop distance, back to 0 after the last.
        if (Vector3.Distance(transform.position, points[index].transform.position) <= stop)
        {
            index = (index + 1) % points.Length;
        }
        transform.rotation = Quaternion.LookRotation(points[index].transform.position - transform.position);
        transform.position += transform.forward * speed * Time.deltaTime;
	}
}
