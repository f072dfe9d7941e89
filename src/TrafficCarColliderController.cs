/*
 * Enables the BoxCollider on ColliderObject while this car is at or ahead of the point
 * distanceColliderOff behind the player, and disables it once the car falls further back. The
 * Player-tagged object is looked up 0.05 s after Start and must exist then. Update does nothing
 * before that lookup.
 */
using UnityEngine;

public class TrafficCarColliderController : MonoBehaviour
{
    public GameObject PlayerCar;
    public GameObject ColliderObject;
    public float distanceColliderOff;
    private bool FindPlayerCar;
    private bool SwitchCollider;

    // Start is called before the first frame update
    void Start()
    {
        Invoke(nameof(Findplayer),0.05f);
        FindPlayerCar = false;
        SwitchCollider = false;
    }

    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        FindPlayerCar = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (FindPlayerCar)
        {
            // SwitchCollider holds the last state, so the collider is toggled only when the car
            // crosses the threshold. Example: with the player at z 200 and distanceColliderOff 30,
            // a car at z 175 enables it and a car at z 165 disables it.
            if (transform.position.z >= PlayerCar.transform.position.z - distanceColliderOff && !SwitchCollider)
            {
                ColliderObject.GetComponent<BoxCollider>().enabled = true;
                SwitchCollider = true;
            }

            if (transform.position.z < PlayerCar.transform.position.z - distanceColliderOff && SwitchCollider)
            {
                ColliderObject.GetComponent<BoxCollider>().enabled = false;
                SwitchCollider = false;
            }
        }
    }
}
