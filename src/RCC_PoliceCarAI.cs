/*
 * Runs a police car's driving inputs each frame against the player car, using world X as the
 * lateral position and Z as distance along the road. Start hides the slow-motion panel and
 * schedules Findplayer after 0.05 s, and Update does nothing until that call sets FindPlayerCar.
 * After that, each frame it respawns the car if it falls far behind or lifts off, chases or brakes
 * through PlayerXChecker, and switches to BlockMode once ahead of the player. It also raycasts for
 * layer-8 objects to brake and swerve, and starts a timed slow motion when it passes just in front
 * of the player. Steering, gas and brake go to the RCC_CarControllerV3 on the same object.
 */
using UnityEngine;

public class RCC_PoliceCarAI : MonoBehaviour
{
    //parameters need to be satup
    public float DistanceToBlock = 10f;
    /// <summary>
    /// Length of the window behind the player in which PlayerXChecker brakes instead of
    /// accelerating.
    /// </summary>
    public float DistanceBehindToBrake = 10f;
    /// <summary>
    /// Length of both traffic-detection rays cast in ShootRay.
    /// </summary>
    public float DistanceFromTrafficToBrake = 20f;
    public GameObject PlayerCar, Helicopter1, Helicopter2, AllAudio;
    public GameObject RayCasterLeft, RayCasterRight;
    [Header("SlowMotion")]
    public GameObject SlowMotionPanel;
    /// <summary>
    /// Time.timeScale used during slow motion; TimeDuration is its length, and twenty times it is
    /// the wait before slow motion can trigger again.
    /// </summary>
    public float SlowTimeScale;
    public float TimeDuration;


    [Header("")]
    public float gas;
    /// <summary>
    /// Respawn placement: the car is put distanceToReGen behind the player at lateral position
    /// XToReGen.
    /// </summary>
    public float distanceToReGen;
    public float XToReGen;
    /// <summary>
    /// Player Z that must be reached before any chase or block logic runs.
    /// </summary>
    public float DistanceToStartFirst;
    /// <summary>
    /// Positions cached at the start of each Update; the helicopter values keep their last readings
    /// while a helicopter is missing.
    /// </summary>
    float PlayerX, PoliceX, PlayerZ, PoliceZ, PoliceY, Heli1Z, Heli2Z, Heli1Y, Heli2Y, steer;
    float segment;
    //parameters not need to be setup
    float timer;
    bool NearHeli;
    bool FindPlayerCar;
    bool BlockModeDone;
    bool RayCastDone;
    /// <summary>
    /// True while the car sits on layer 0, meaning it is at or behind PlayerZ + 1.
    /// </summary>
    bool ColliderSwitch;
    /// <summary>
    /// Latch that stays true from SlowMo until SlowMoAgain, so slow motion cannot retrigger
    /// meanwhile.
    /// </summary>
    bool SlowMotion;



    void Start()
    {
        NearHeli = false;
        SlowMotion = false;
        SlowMotionPanel.SetActive(false);
        FindPlayerCar = false;
        BlockModeDone = false;
        RayCastDone = false;
        ColliderSwitch = false;
        // Update skips all logic until this delayed call sets FindPlayerCar.
        Invoke("Findplayer", 0.05f);
    }
    void Findplayer()
    {
        Helicopter1 = GameObject.Find("HelicopterChase1");
        Helicopter2 = GameObject.Find("HelicopterChase2");
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
        // GetComponentsInChildren includes this object's own Transform. Every match named "All
        // Audio Sources" is disabled, and the last one found stays in AllAudio.
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            {
                if (child.gameObject.name == "All Audio Sources")
                {
                    AllAudio = child.gameObject;
                    AllAudio.SetActive(false);
                }
            }
        }

        FindPlayerCar = true;
        timer = 0;
    }
    void Update()
    {

        //IF -->   POLICE BEHIND PLAYER
        //ESLE --> NOTHING
        if (FindPlayerCar == true)
        {
            //Positions
            PlayerX = PlayerCar.transform.position.x;
            PoliceX = gameObject.transform.position.x;
            PlayerZ = PlayerCar.transform.position.z;
            PoliceZ = gameObject.transform.position.z;
            PoliceY = gameObject.transform.position.y;
            if (Helicopter1)
            {
                Heli1Z = Helicopter1.transform.position.z;
                Heli1Y = Helicopter1.transform.position.y;
            }
            if (Helicopter2)
            {
                Heli2Y = Helicopter2.transform.position.y;
                Heli2Z = Helicopter2.transform.position.z;
            }
            // Example: with PlayerZ 1000, the car respawns once its Z drops below 960 or its Y
            // reaches 1, landing at Z = 1000 - distanceToReGen with Y 0.
            if (PoliceZ < PlayerZ - 40 || PoliceY >= 1)
            {
                transform.position = new Vector3(XToReGen, 0, PlayerZ - distanceToReGen);
            }

            // Index of the 500-unit road segment the police car is in. For example, PoliceZ 1260
            // gives segment = 2, so block mode below may only start while PoliceZ < 1450, i.e. 50
            // units before the segment end.
            segment = Mathf.Floor(PoliceZ / 500);

            //Check Heli1
            if (Helicopter1 && Heli1Y <= 1 && Heli1Z >= PoliceZ && Heli1Z - PoliceZ >= 40)
            {
                NearHeli = true;
            }
            else
            {
                NearHeli = false;

            }
            //Check Heli2
            if (Helicopter2 && Heli2Y <= 1 && Heli2Z >= PoliceZ && Heli2Z - PoliceZ >= 40)
            {
                NearHeli = true;
            }

            //Player Behiind Union
            if (PlayerZ >= DistanceToStartFirst)
            {
                // Chase steering runs only while the car is not in block mode.
                if (!BlockModeDone)
                {
                    PlayerXChecker();
                }

                //BLOCK MODE
                if (PoliceZ > PlayerZ + DistanceToBlock && PoliceZ < (segment + 1) * 500 - 50 && !NearHeli)
                {
                    BlockModeDone = true;
                }
                if (BlockModeDone)
                {
                    BlockMode();
                }
                if (PoliceZ < PlayerZ + 6)
                {
                    BlockModeDone = false;
                }

                //OnCollider Player
                if (PoliceZ < PlayerZ - 30 && gameObject.GetComponent<Rigidbody>().isKinematic == true)
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
                //switch layer
                if (PoliceZ < PlayerZ + 1 && !ColliderSwitch)
                {
                    gameObject.layer = 0;
                    ColliderSwitch = true;
                }
                if (PoliceZ >= PlayerZ + 1 && ColliderSwitch)
                {
                    gameObject.layer = 8;
                    ColliderSwitch = false;
                }


            }

            //Check RayCast
            if (timer >= 0.1f && RayCastDone == false)
            {
                RayCastDone = true;
                ShootRay();
                timer = 0;
            }

            //SlowMotion
            if (PoliceZ > PlayerZ && PoliceZ <= PlayerZ + 1 && !SlowMotion && Mathf.Abs(PoliceX - PlayerX) <= 2.7f)
            {
                SlowMo();
                SlowMotion = true;
            }

            // Time.deltaTime is scaled by Time.timeScale, so during slow motion the ray interval
            // stretches in real time.
            timer += Time.deltaTime;
        }

    }
    /// <summary>
    /// Shows the panel, lowers this car's audio pitch and scales game time. The NormalTime Invoke
    /// runs on scaled time, so with SlowTimeScale 0.25 and TimeDuration 1 it fires after about 4
    /// real seconds.
    /// </summary>
    void SlowMo()
    {
        SlowMotionPanel.SetActive(true);
        GetComponent<AudioSource>().pitch = 0.7f;
        Time.timeScale = SlowTimeScale;
        Invoke("NormalTime", TimeDuration);
    }
    /// <summary>
    /// Restores normal time and pitch, then re-arms slow motion after TimeDuration × 20, e.g. 10 s
    /// for a TimeDuration of 0.5.
    /// </summary>
    void NormalTime()

    {
        SlowMotionPanel.SetActive(false);

        Time.timeScale = 1;
        GetComponent<AudioSource>().pitch = 1f;
        Invoke("SlowMoAgain", TimeDuration * 20);

    }
    void SlowMoAgain()
    {
        SlowMotion = false;
    }
    //Check RayCast
    void ShootRay()
    {
        RayCastDone = false;
        RaycastHit hit;
        Vector3 forward = RayCasterLeft.transform.TransformDirection((Vector3.forward));
        Vector3 forward1 = RayCasterRight.transform.TransformDirection((Vector3.forward));
        if (Physics.Raycast(RayCasterLeft.transform.position, forward, out hit, DistanceFromTrafficToBrake) || Physics.Raycast(RayCasterRight.transform.position, forward1, out hit, DistanceFromTrafficToBrake))
        {
            if (hit.transform.gameObject.layer == 8)
            {
                RayCastHitTrue();
            }
        }
    }
    /// <summary>
    /// Brakes fully with no gas and steers by the car's own X: -0.8 when X is positive, 0.8
    /// otherwise.
    /// </summary>
    void RayCastHitTrue()
    {
        GetComponent<RCC_CarControllerV3>().brakeInput = 5f;
        GetComponent<RCC_CarControllerV3>().gasInput = 0;
        if (PoliceX > 0)
        {
            steer = -0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
        if (PoliceX <= 0)
        {
            steer = 0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
    }
    /// <summary>
    /// Within 2 units of the player laterally, the car brakes inside the window from
    /// DistanceBehindToBrake behind up to 1 ahead, and drives at gas outside it. It steers -0.8
    /// when the player's X is positive and 0.8 otherwise. Example: DistanceBehindToBrake 10,
    /// PlayerZ 500: Z 495 brakes, Z 489 accelerates. A wider lateral gap drives straight at full
    /// gas.
    /// </summary>
    void PlayerXChecker()
    {
        //STEER AND BRAKE
        if (Mathf.Abs(PoliceX - PlayerX) <= 2f)
        {
            if (PoliceZ > PlayerZ - DistanceBehindToBrake && PoliceZ <= PlayerZ + 1)
            {
                GetComponent<RCC_CarControllerV3>().brakeInput = 5f;
                GetComponent<RCC_CarControllerV3>().gasInput = 0;
            }
            if ((PoliceZ < PlayerZ - DistanceBehindToBrake || PoliceZ >= PlayerZ + 1))
            {
                GetComponent<RCC_CarControllerV3>().brakeInput = 0;
                GetComponent<RCC_CarControllerV3>().gasInput = gas;
            }
            if (PlayerX > 0)
            {
                steer = -0.8f;
                GetComponent<RCC_CarControllerV3>().steerInput = steer;
            }
            if (PlayerX <= 0)
            {
                steer = 0.8f;
                GetComponent<RCC_CarControllerV3>().steerInput = steer;
            }
        }
        if (Mathf.Abs(PoliceX - PlayerX) > 2f)
        {
            steer = 0f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
            GetComponent<RCC_CarControllerV3>().brakeInput = 0;
            GetComponent<RCC_CarControllerV3>().gasInput = gas;
        }
    }
    /// <summary>
    /// Steers toward the player's X with a 0.7 deadband; inside the deadband the previous
    /// steerInput is left unchanged. It always brakes with no gas, holding the car in front of the
    /// player.
    /// </summary>
    void BlockMode()

    {

        if (PoliceX - PlayerX > 0.7f)
        {
            steer = -0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
        if (PoliceX - PlayerX < -0.7f)
        {
            steer = 0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
        GetComponent<RCC_CarControllerV3>().brakeInput = 5f;
        GetComponent<RCC_CarControllerV3>().gasInput = 0;
    }
    void OnCollisionEnter(Collision collision)
    {
        // The kinematic state lasts until Update sees the car 30 units behind the player.
        if (collision.gameObject.layer == 8)
        {
            CrashTraffic();
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }
    /// <summary>
    /// Applies the same steering and braking as BlockMode at the moment of a layer-8 collision.
    /// </summary>
    void CrashTraffic()
    {
        if (PoliceX - PlayerX > 0.7f)
        {
            steer = -0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
        if (PoliceX - PlayerX < -0.7f)
        {
            steer = 0.8f;
            GetComponent<RCC_CarControllerV3>().steerInput = steer;
        }
        GetComponent<RCC_CarControllerV3>().brakeInput = 5f;
        GetComponent<RCC_CarControllerV3>().gasInput = 0;
    }




}
