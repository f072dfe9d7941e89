/*
 * Drives a helicopter along +z with a force of Speed every physics step and cycles it between
 * flying a chase and landing, measured against the tagged Player object. While StartChase is set
 * and it is DistanceToChaseAgain behind the player, it is relaunched at a random x within ±2.3 at
 * FlyingHeight with low drag. Once it is DistanceToLand ahead, it stops chasing, tilts toward
 * helicopterRotate, sinks, and LoseSpeed keeps raising its drag. With TutorialLevel 0 it starts
 * with zero Speed and no relaunch, and is moved to 90 units behind the player while lagging.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Highway_Racer.Scripts;
using UnityStandardAssets.Vehicles.Car;

public class PoliceHelicopter : MonoBehaviour
{
    [Header("HeliCcopter Properties")]
    public float Speed;
    public float RotateSpeed;
    public float DistanceToChaseAgain;
    public float DistanceToLand;
    public float FlyingHeight;

    [Header("Public Objects")]
    public GameObject PlayerCar;
    public Transform helicopterRotate;
    public Transform helicopterRotateStart;

    public float DefaultSpeed;

    public bool chase = true;
    public bool StartChase = true;
    bool EndChase = true;

    private Vector3 direction;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 forward;
    private Vector3 left;

    bool FindPlayerCar;

    void Start()
    {
        FindPlayerCar = false;
        Invoke("Findplayer", 0.05f);

        // Saved before the tutorial zeroing below, so a relaunch restores the configured speed.
        DefaultSpeed = Speed;

        if(PlayerPrefsX.GetInt("TutorialLevel") == 0)
        {
            Speed = 0f;
            StartChase = false;
        }
    }

    void Findplayer()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        FindPlayerCar = true;
    }


    /// <summary>
    /// Adds 2 to drag and calls itself again through Repeat every 0.15 s until drag passes 60. A
    /// relaunch sets EndChase, which ends the loop.
    /// </summary>
    void LoseSpeed()
    {
        if (GetComponent<Rigidbody>().drag <= 60f && !EndChase)
        {
            GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().drag + 2f;

            Invoke("Repeat", 0.15f);
        }
 
    }
    void Repeat()
    {
        LoseSpeed();
    }

    float stretch;

    void FixedUpdate()
    {
        if (FindPlayerCar)
        {
            // In the tutorial, while Speed is at most 5, a helicopter DistanceToChaseAgain behind
            // is put back to 90 units behind the player.
            if (PlayerPrefsX.GetInt("TutorialLevel") == 0 && Speed <= 5 && transform.position.z <= PlayerCar.transform.position.z - DistanceToChaseAgain)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, PlayerCar.transform.position.z - 90);
            }


            // z is split into 500-unit stretches, and stretch is the index of the current one.
            stretch = Mathf.Floor(transform.position.z / 500f);

            // Once landed at y ≤ 0.7, drag is 45 within 12 units of either border of the current
            // stretch and 60 elsewhere. Example: z 1490 is 10 short of 1500 and z 1005 is 5 past
            // 1000, so both get 45, while z 1250 gets 60.
            if (!EndChase && transform.position.y <= 0.7f)
            {
                if (((stretch + 1) * 500) - transform.position.z <= 12)
                {
                    GetComponent<Rigidbody>().drag = 45f;
                }
                else if (transform.position.z - (stretch * 500) <= 12)
                {
                    GetComponent<Rigidbody>().drag = 45f;
                }
                else
                {

                    GetComponent<Rigidbody>().drag = 60f;
                }
                 
            }

            // StartChase and EndChase are set opposite to each other here and in the landing
            // branch below, so each branch fires once per cycle.
            if (transform.position.z <= PlayerCar.transform.position.z - DistanceToChaseAgain && StartChase)
            {
                chase = true;
                StartChase = false;
                EndChase = true;
                GetComponent<Rigidbody>().drag = 0.1f;
                Speed = DefaultSpeed;
                transform.position = new Vector3(Random.Range(-2.3f, 2.3f), FlyingHeight, transform.position.z);
 
            }
            if (transform.position.z >= PlayerCar.transform.position.z + DistanceToLand && EndChase)
            {
                chase = false;
                EndChase = false;
                StartChase = true;
                LoseSpeed();
            }


            // The direction is the constant (0, 0, 1), so the force is Speed along +z.
            startPos = new Vector3(0f, 0f, 0f);
            endPos = new Vector3(0,0,1f);
            direction = endPos - startPos;
            direction = direction.normalized;
            GetComponent<Rigidbody>().AddForce(direction * Speed);
            

            if (chase)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, helicopterRotateStart.transform.rotation, Time.deltaTime * RotateSpeed*12);
            }

            if (!chase)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, helicopterRotate.transform.rotation, Time.deltaTime * RotateSpeed);
                if(transform.position.y >= 0)
                {
                    // Sinks at RotateSpeed*8 units per second while y is 0 or above.
                    transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime * RotateSpeed*8, transform.position.z);
                }
            }
            
            
        }
        

    }
}
