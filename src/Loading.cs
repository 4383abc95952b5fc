using UnityEngine;

/// <summary>
/// Sits in the "loading" scene, which the level picker opens, and loads the game scene "1".
/// </summary>
public class Loading : MonoBehaviour {

	void Start () {
        Application.LoadLevel("1");
	}
}
