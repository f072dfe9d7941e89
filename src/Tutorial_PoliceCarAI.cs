/*
 * Drives a tutorial police car against the player car. Update teleports it behind the player until
 * the player passes DistanceToStartFirst, and again whenever it falls 100 behind or rises to y 1
 * or more. Past that point it switches between PlayerXChecker, which brakes or steers when close
 * in x, and BlockMode, which pulls toward the player's x under full brake once it is
 * DistanceToBlock ahead. Drawing level just ahead of the player triggers a timed slow motion that
 * re-arms later.
 */
using UnityEngine;
using Highway_Racer.Scripts;

public class Tutorial_PoliceCarAI : MonoBehaviour
{
	public GameObject PlayerCar;
	public GameObject AllAudio;
	public GameObject RayCasterLeft;
	public GameObject RayCasterRight;
	
	[Header("SlowMotion")]
	public GameObject SlowMotionPanel;
	public float SlowTimeScale;
	public float TimeDuration;
	
	[Header("")]
	public float gas;
	public float DistanceToBlock = 10;
	public float DistanceBehindToBrake = 10;
	public float distanceToReGen;
	public float DistanceFromTrafficToBrake = 20;
	public float XToReGen;
	public float DistanceToStartFirst;
	
	private float PlayerX;
	private float PoliceX;
	private float PlayerZ;
	private float PoliceZ;
	private float PoliceY;
	private float steer;
	private float timer;
	
	private bool FindPlayerCar;
	private bool BlockModeDone;
	private bool RayCastDone;
	private bool ColliderSwitch;
	private bool SlowMotion;


	void Start()
	{
		FindPlayerCar = false;
		SlowMotion = false;
		BlockModeDone = false;
		RayCastDone = false;
		ColliderSwitch = false;
		Invoke("Findplayer",0.2f);
		
	}
	void Findplayer()
    {
        // Update does nothing until FindPlayerCar is set, which happens only after this lookup 0.2
        // s after Start.
        PlayerCar = GameObject.Find("Caravan(Clone)");
		Transform[] list = GetComponentsInChildren<Transform>();
        {
            foreach (Transform t in list)
            {
                if (t.gameObject.name == "All Audio Sources")
                {
                    AllAudio = t.gameObject;
                    AllAudio.SetActive(false);
                }
            }
        }
		FindPlayerCar = true;
		timer = 0;
    }
	void Update()
	{
		if(FindPlayerCar)
		{
			PlayerX = PlayerCar.transform.position.x;
			PoliceX = transform.position.x;
			PlayerZ = PlayerCar.transform.position.z;
			PoliceZ = transform.position.z;
			PoliceY = transform.position.y;
			if(PlayerZ <= DistanceToStartFirst) //chasing the player
			{				
				// Example: XToReGen 2, distanceToReGen 30 and the player at z 400 put the police
				// at (2, 0, 370).
				transform.position = new Vector3(XToReGen,0,PlayerZ - distanceToReGen);
			}
			if(PoliceZ < PlayerZ - 100 || PoliceY >= 1)// if the police is back from player or is flying
			{
				transform.position = new Vector3(XToReGen,0,PlayerZ - distanceToReGen);
			}			
			if(PlayerZ >= DistanceToStartFirst)
			{
				if(!BlockModeDone)
				{
					PlayerXChecker();
				}
				// Example with DistanceToBlock 10 and the player at z 500: past z 510 BlockMode
				// takes over, and it hands back once the police drops below z 506.
				if(PoliceZ > PlayerZ + DistanceToBlock)
				{
					BlockModeDone = true;
				}
				if(BlockModeDone)
				{				
					BlockMode();
				}
				if(PoliceZ < PlayerZ + 6)
				{
					BlockModeDone = false;
				}
			}
			// Fires when the police is up to 1 ahead and within 2.7 in x. SlowMotion blocks
			// repeats until SlowMoAgain runs.
			if(PoliceZ > PlayerZ && PoliceZ <= PlayerZ + 1 && !SlowMotion && Mathf.Abs(PoliceX - PlayerX) <= 2.7f)
			{
				SlowMo();
				SlowMotion = true;
			}
		}
		
	}
	void SlowMo()
	{
		SlowMotionPanel.SetActive(true);
		Time.timeScale = SlowTimeScale;
		GetComponent<AudioSource>().pitch = 0.7f;
		// Invoke counts scaled time, so TimeDuration 0.5 at SlowTimeScale 0.25 lasts 2 real
		// seconds.
		Invoke("NormalTime",TimeDuration);
	}
	void NormalTime()
	{
		SlowMotionPanel.SetActive(false);
		GetComponent<AudioSource>().pitch = 1f;
		Time.timeScale = 1f;
		// Re-arms after 20 times TimeDuration at normal speed, for example 10 s when it is 0.5.
		Invoke("SlowMoAgain",TimeDuration * 20);
	}
	void SlowMoAgain()
	{
		SlowMotion = false;
	}
	void PlayerXChecker()
	{
		// Within 2 in x, brake fully while the police is from DistanceBehindToBrake behind to 1
		// ahead, and drive at gas otherwise. Steer with the opposite sign to the player's side of
		// x = 0.
		if(Mathf.Abs(PoliceX - PlayerX) <= 2f)
		{
			if(PoliceZ > PlayerZ - DistanceBehindToBrake && PoliceZ <= PlayerZ + 1)
			{
				GetComponent<RCC_CarControllerV3>().brakeInput = 5.0f;
				GetComponent<RCC_CarControllerV3>().gasInput = 0f;
			}
			if(PoliceZ < PlayerZ - DistanceBehindToBrake || PoliceZ >= PlayerZ + 1)
			{
				GetComponent<RCC_CarControllerV3>().brakeInput = 0f;
				GetComponent<RCC_CarControllerV3>().gasInput = gas;				
			}
			if(PlayerX > 0) //players right
			{
				steer = -0.8f;
				GetComponent<RCC_CarControllerV3>().steerInput = steer;
			}
			else if(PlayerX <= 0) //players left
			{
				steer = 0.8f;
				GetComponent<RCC_CarControllerV3>().steerInput = steer;
			}
		}
		if(Mathf.Abs(PoliceX - PlayerX) > 2f)
		{
			steer = 0;
			GetComponent<RCC_CarControllerV3>().steerInput = steer;
			GetComponent<RCC_CarControllerV3>().brakeInput = 0f;
			GetComponent<RCC_CarControllerV3>().gasInput = gas;
		}
	}
	void BlockMode()
	{
		// A 0.7 dead zone: inside it the previous steer input is left as it was. The brake stays
		// full throughout.
		if(PoliceX - PlayerX > 0.7)
		{
			steer = -0.8f;
			GetComponent<RCC_CarControllerV3>().steerInput = steer;
		}
		if(PoliceX - PlayerX < -0.7)
		{
			steer = 0.8f;
			GetComponent<RCC_CarControllerV3>().steerInput = steer;
		}
		GetComponent<RCC_CarControllerV3>().brakeInput = 5.0f;
		GetComponent<RCC_CarControllerV3>().gasInput = 0f;
	}
}
