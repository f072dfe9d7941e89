/*
 * Recycles road scenery by moving each RoadObject forward along z by the Distance entry at the
 * same index once the player has passed it by 20 units. Distance needs at least as many entries as
 * RoadObject. The player is looked up 0.05 s after Start, and the null checks skip every move
 * until then. One Transformed flag is shared by all the objects.
 */
using UnityEngine;

public class RoadObjectsManager : MonoBehaviour
{
    public GameObject PlayerCar;
    public float[] Distance;
    public GameObject[] RoadObject;
    private bool Transformed;
    private int i;

    // Start is called before the first frame update
    void Start()
    {
        Invoke(nameof(Findplayer), 0.05f);
    }

   void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        Transformed = false;
    }

    // Update is called once per frame
    void Update()
    {
        for (i = 0; i < RoadObject.Length; i++)
        {
            // Example: an object at z 100 with Distance 300 moves to z 400 when the player reaches
            // z 120. The check below then sees the player at 120 behind z 400 and clears the flag
            // in the same iteration.
            if (PlayerCar != null && (PlayerCar.transform.position.z >= RoadObject[i].transform.position.z + 20f && !Transformed))
            {
                RoadObject[i].transform.position = new Vector3(RoadObject[i].transform.position.x, RoadObject[i].transform.position.y, RoadObject[i].transform.position.z + Distance[i]);
                Transformed = true;
            }
            if (PlayerCar != null && (PlayerCar.transform.position.z <  RoadObject[i].transform.position.z && Transformed))
            {
                Transformed = false;
            }
        }
    }
}
