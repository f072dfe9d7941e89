/*
 * Leapfrogs police roadblocks ahead of the player along z. The road is cut into segments of
 * DistanceFromPlayer. Once the player is 50 units into a segment, one block chosen at random is
 * moved to the start of the next segment. The Block flag then prevents another placement until the
 * player is 20 units past that block. The player is found by tag 0.05 s after Start, and Update
 * does nothing before then.
 */
using UnityEngine;

public class PoliceBlocks : MonoBehaviour
{
    [Header("Public Objects")]
    public GameObject PlayerCar;
    public GameObject[] PoliceBlock;

    [Header("PoliceBlocks Properties")]
    public float BlockTime;
    public float DistanceFromPlayer;
    public float Part01Distance;

    float timer;
    int placedBlock;
    float segment;
    bool FindPlayerCar;
    /// <summary>
    /// True means a new block may be placed. It turns false after placement and true again once the
    /// placed block is behind the player.
    /// </summary>
    bool Block=true;
    int RandomBlock;
    // Start is called before the first frame update
    void Start()
    {
        FindPlayerCar = false;
        Invoke("Findplayer", 0.05f);
        Block = true;
        timer = 0;
    }

    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        FindPlayerCar = true;
    }
    // Update is called once per frame
    void Update()
    {
        if(FindPlayerCar)
        {
            segment = Mathf.Floor(PlayerCar.transform.position.z / DistanceFromPlayer);
            // With DistanceFromPlayer 500 and the player at z 1,060, segment is 2 and 1,060 ≥
            // 1,050, so a block is moved to z 1,500.
            if (PlayerCar.transform.position.z >= (segment * DistanceFromPlayer) + 50 && Block)
            {
                if (PlayerCar.transform.position.z <= Part01Distance)
                    RandomBlock = Random.Range(0, 2);
                else
                    RandomBlock = Random.Range(0, PoliceBlock.Length);

                // The block is also placed at x 0 and y 0.
                PoliceBlock[RandomBlock].transform.position = new Vector3(0, 0, ((segment + 1) * DistanceFromPlayer));
                Block = false;
                placedBlock = RandomBlock;
            }
            // Continuing the example, the player at z 1,520 is 20 past the block at 1,500, so
            // Block reopens and the next block goes to 2,000 once z reaches 1,550.
            if (PoliceBlock[placedBlock].transform.position.z <= PlayerCar.transform.position.z - 20 && !Block)
            {
                Block = true;
            }
        }
    }
}
