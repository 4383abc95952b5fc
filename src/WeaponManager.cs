using UnityEngine;

/// <summary>
/// Sits on the player, tagged "WeaponManager". The swap button sends "swapGun"; a tap fires a ray
/// forward and sends "ApplyDamage" to what it hits, unless a menu is open (GameManager.is_touch).
/// </summary>
public class WeaponManager : MonoBehaviour {

    public GameObject[] guns;
    public int damage = 15;
    public float range = 1000f;
    public int layerMask = 1;
    int current = 0;
    RaycastHit hit;

	void Update () {
        if (Input.GetMouseButtonDown(0) && !GameManager.is_touch)
        {
            if (Physics.Raycast(transform.position, transform.forward, out hit, range, layerMask))
            {
                hit.collider.gameObject.SendMessage("ApplyDamage", damage);
            }
        }
	}

    void swapGun()
    {
        guns[current].SetActive(false);
        current = (current + 1) % guns.Length;
        guns[current].SetActive(true);
    }
}
