/*
 * Steers a police car with rigidbody forces toward the tagged Player object and makes it brake and
 * re-chase as it passes and falls behind the player. Findplayer runs 0.1 s after Start, finds the
 * player and opens FixedUpdate, and from then on the police car uses the no-collider body object.
 * While it is behind the player it is pushed toward a lane 4.3 units to one side. Once ahead it
 * drives straight with its main body shown. Getting far enough ahead ends the chase with high
 * drag, wheel trails and a brake sound that BrakeSoundOff clears 1.5 s later. Falling far enough
 * behind restarts the chase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Highway_Racer.Scripts;
using UnityStandardAssets.Vehicles.Car;

public class PoliceCar_Controller : MonoBehaviour
{
    public float Speed = 5f;
    public GameObject PlayerCar;
    public GameObject BrakeSound;
    public GameObject TrailWheel1;
    public GameObject TrailWheel2;
    public GameObject TrailWheel3;
    public GameObject TrailWheel4;
    public GameObject PoliceCollider;
    public GameObject LookAtMode;

    public GameObject BodyMain;
    public GameObject BodyNoCollider;

    public float PlayerX;
    public float PlayerZ;

    public bool ChaseMode;

    Vector3 direction;
    Vector3 startPos;
    Vector3 endPos;
    Vector3 forward;
    Vector3 left;

    public float ChaseStartTime;
    float timer;
    /// <summary>
    /// Gates all of FixedUpdate, so nothing moves or toggles until Findplayer has run and set
    /// PlayerCar.
    /// </summary>
    bool FindPlayerCar;

    void Start()
    {
        FindPlayerCar = false;
        Invoke("Findplayer", 0.1f);
    }
    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        ChaseMode = true;
        FindPlayerCar = true;
        BodyMain.SetActive(false);
        BodyNoCollider.SetActive(true);
    }
    void Update()
    {
        // Counts seconds since the component started, and FixedUpdate steers only once it reaches
        // ChaseStartTime.
        timer += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (FindPlayerCar)
        {
            if (ChaseMode && timer >= ChaseStartTime)
            {
                // This test and the one below on the same bound are complementary, so each chasing
                // physics step either steers toward a lane beside the player or drives straight.
                if (transform.position.z < PlayerCar.transform.position.z + 4)
                {
                    LookAtMode.transform.position = new Vector3(0f, 0.75f, PlayerCar.transform.position.z + 200f);
                    transform.LookAt(LookAtMode.transform);

                    // The car aims for the side opposite the player's x: right of the player when
                    // the player is at x 0 or left of it, left of the player otherwise.
                    if (PlayerCar.transform.position.x > 0)
                    {
                        PlayerX = -4.3f;
                    }
                    if (PlayerCar.transform.position.x <= 0)
                    {
                        PlayerX = 4.3f;
                    }
                    // Only x and a fixed z of 1 form the direction, so the force mixes a forward
                    // push with a sideways pull. Example: car at x 0, player at x 2, offset -4.3,
                    // target -2.3, so (-2.3, 0, 1) normalizes to about (-0.92, 0, 0.40).
                    startPos = new Vector3(transform.position.x, 0 , 0f);
                    endPos = new Vector3(PlayerCar.transform.position.x + PlayerX, 0, 1f);
                    direction = endPos - startPos;
                    direction = direction.normalized;
                    GetComponent<Rigidbody>().AddForce(direction * Speed);
                }

                if (transform.position.z >= PlayerCar.transform.position.z + 4)
                {
                    // A zero offset makes the direction (0, 0, 1), a straight forward push.
                    PlayerX = 0;

                    startPos = new Vector3(transform.position.x, 0, 0f);
                    endPos = new Vector3(transform.position.x + PlayerX, 0, 1f);
                    direction = endPos - startPos;
                    direction = direction.normalized;
                    GetComponent<Rigidbody>().AddForce(direction * Speed);

                    BodyMain.SetActive(true);
                    BodyNoCollider.SetActive(false);
                 }

                // Falling more than five PlayerZ behind moves the car forward by four PlayerZ, so
                // with PlayerZ 20 a car 101 behind ends up 21 behind.
                if (transform.position.z < PlayerCar.transform.position.z - (PlayerZ*5))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + (PlayerZ * 4));
                    BodyMain.SetActive(false);
                    BodyNoCollider.SetActive(true);
                }
            }

            // Stopping needs PlayerZ/1.1 ahead and resuming needs PlayerZ behind, so the state
            // doesn't flip back and forth around one point.
            if (transform.position.z >= PlayerCar.transform.position.z + PlayerZ / 1.1f && ChaseMode)
            {
                ChaseMode = false;
                gameObject.GetComponent<Rigidbody>().drag = 2f;

                TrailWheel1.SetActive(true);
                TrailWheel2.SetActive(true);
                TrailWheel3.SetActive(true);
                TrailWheel4.SetActive(true);
                BrakeSound.SetActive(true);

                Invoke("BrakeSoundOff", 1.5f);

            }
            if (transform.position.z < PlayerCar.transform.position.z - PlayerZ  && !ChaseMode)
            {
                ChaseMode = true;
                gameObject.GetComponent<Rigidbody>().drag = 0.3f;

                TrailWheel1.SetActive(false);
                TrailWheel2.SetActive(false);
                TrailWheel3.SetActive(false);
                TrailWheel4.SetActive(false);
            }
            // The police collider object is active from 10 units behind the player onward and
            // inactive further back.
            if (transform.position.z < PlayerCar.transform.position.z - 10)
            {
                PoliceCollider.SetActive(false);
            }
            if (transform.position.z >= PlayerCar.transform.position.z - 10)
            {
                PoliceCollider.SetActive(true);
            }
        }
        

    }

    void BrakeSoundOff()
    {
        BrakeSound.SetActive(false);
    }
}
