using UnityEngine;

/// <summary>
/// Flies a helicopter or fighter around a loop of waypoints and turns its cannon on while the
/// player is within JetDistance.
/// </summary>
public class JetAI : MonoBehaviour {

    public Transform jet;
    public GameObject[] destination;
    public GameObject currentPoint;
	Transform targetobj;
	int index=0;
    public float stop;
    public GameObject Cannon;
    public GameObject Player;
    public int JetDistance;
	void Start () {
        Cannon.SetActive(false);
        // destination must have at least one entry or this throws.
        index = 0;//start counting from 0 to array size
        currentPoint = destination[index];//global destination, current destination if array
        targetobj = currentPoint.transform;
	}
	
	// Update is called once per frame
	void Update () {
        
            
           float shootingDistance = Vector3.Distance(jet.position, Player.transform.position);
            if (shootingDistance <= JetDistance)
            {
                Cannon.SetActive(true);
            }
            else
            {
                Cannon.SetActive(false);
            }


		float dist = Vector3.Distance(jet.position, targetobj.position);//distance between the jet and its waypoint
		// Once within the stop distance, it switches to the next waypoint and wraps to 0 after the
		// last one.
		if(dist <= stop){//stopping distance
			if(index < destination.Length-1)
			{
				index++;//go for next
			}
			else
			{
				index=0;//back to first
			}
            currentPoint = destination[index];//global destination
            targetobj = currentPoint.transform;
			
			// The turn rate of 2 * deltaTime eases toward the waypoint over several frames rather
			// than snapping.
			jet.rotation=Quaternion.Slerp(jet.rotation,Quaternion.LookRotation(targetobj.position-jet.position),2*Time.deltaTime);
			// Speed depends on the object name: 10 units a second for the helicopter, 30 for the
			// fighter. Any other name stays still.
			if(this.gameObject.name== "Model_Helicopters_Transport")
			{
				jet.position+=jet.forward*10*Time.deltaTime;//move forward
			}
            else if (this.gameObject.name == "Fighter")
            {
                jet.position += jet.forward * 30 * Time.deltaTime;//move forward
            }
            
        }
		else
		{
            currentPoint = destination[index];//global destination
            targetobj = currentPoint.transform;
			
			jet.rotation=Quaternion.Slerp(jet.rotation,Quaternion.LookRotation(targetobj.position-jet.position),2*Time.deltaTime);
			if(this.gameObject.name== "Model_Helicopters_Transport")
			{
				jet.position+=jet.forward*10*Time.deltaTime;//move forward
			}
            else if (this.gameObject.name == "Fighter")
            {
                jet.position += jet.forward * 30 * Time.deltaTime;//move forward
            }
			
		}
	}//update
}//class
