/*
 * Runs a scripted highway tutorial. It finds the spawned player car and, while AiMode1 or AiMode2
 * is set, drives it by writing gas, steer and brake into its car controller every FixedUpdate,
 * swerving from obstacles found by two forward ray casts. TutorialTriggers calls the public
 * trigger methods as the car enters named trigger objects. Most of them show two lines of text on
 * a panel for a few seconds and move the next trigger object ahead of the car. FixedUpdate also
 * counts police and helicopter passes, and the last trigger arms a scripted crash in slow motion.
 */
using UnityEngine;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour
{
	
	[Header("StartPanel")]
	public GameObject StartPanel;
	
	[Header("Player And Police")]
	public GameObject PlayerCar;		
	public GameObject PoliceCar;
	public GameObject helicopter;
	
	[Header("ParisaUI")]	
	public GameObject ParisaTutPanel;
	public GameObject FinalScreen;
	public Text Sentence1;
	public Text Sentence2;
	
	[Header("Parisa Tut Texts")]	
	public string[] Tut0;
	public string[] Tut1;
	public string[] Tut2;
	public string[] Tut3;
	public string[] Tut4;
	public string[] Tut5;
	public string[] Tut6;

	[Header("Other Scripts")]		
	public GameObject HrOptions;
	
	[Header("Tutorial Objects")]	
	public GameObject[] Tuts;
	public GameObject TutorialBlock1;
	public GameObject TutorialBlock2;
	public GameObject TutorialBlock3;
	
	[Header("RayCast")]
	public GameObject RayCasterLeft;
	public GameObject RayCasterRight;
	public float DistanceToCheck;
	
	[Header("GamePlaye Canvas")]		
	public GameObject Camera;
	public GameObject Brake;
	
	[Header("Final part")]
	public float FinalTimescale01;
	public float Tiemscale01Duration;
	public float FinalTimescale02;

	/// <summary>
	/// How far short of TutorialBlock3's z the car must be, while AiMode2 is on, for the final
	/// sequence to start.
	/// </summary>
	public float DistanceFromBlock;
	private float TutTimer;
	
	

	/// <summary>
	/// Cached by FixedUpdate only while AiMode1 or AiMode2 is set. FinalPart1, RayCastHitTrue and
	/// triggerTut03 read PlayerX, so at other times they see the last cached value.
	/// </summary>
	private float PlayerX;
	private float PlayerZ;
	private float PoliceX;
	private float PoliceZ;
	
	/// <summary>
	/// Inputs written to the player's car controller each FixedUpdate while either mode is set. The
	/// default of gas 2, steer 0 and brake 0 drives straight ahead.
	/// </summary>
	private float steer;
	private float gas;
	private float brake;
	
	private bool AiMode1;
	private bool AiMode2;
	
	/// <summary>
	/// Counts the times the car has dropped at least 4 behind the police car. PoliceBlocked stops
	/// one drop from counting twice until the car gets 12 ahead again.
	/// </summary>
	private int policeChaseCounter;
	private bool PoliceBlocked;
	
	/// <summary>
	/// The same pass counting for the helicopter, using 10 behind and 8 ahead as the bounds.
	/// </summary>
	private int heliChaseCounter;
	private bool heliBlocked;
	
	/// <summary>
	/// Scaled seconds since the last ray cast. RayCastDone is true only inside Update's call to
	/// ShootRay. RayCastHitDone blocks new swerves until GoForward clears it.
	/// </summary>
	private float timer;
	private bool RayCastDone;
	private bool RayCastHitDone;
	
	/// <summary>
	/// Keeps FinalPart1 from being started more than once.
	/// </summary>
	private bool finalTut;
    
	
	void Start()
	{
		// Invoke counts scaled time, so at 0.2 the 1.4 s wait before StartNormalTime lasts about 7
		// real seconds.
		Time.timeScale = 0.2f;
		Invoke("StartNormalTime",1.4f);
		policeChaseCounter = 0;		
		PoliceBlocked = false;
		
		heliChaseCounter = 0;
		heliBlocked = false;
		CamChange = 0;
		
		TutorialBlock3.SetActive(false);	
		AiMode1 = false;
		AiMode2 = false;	
		finalTut = false;	
		FinalScreen.SetActive(false);
		Camera.SetActive(false);			
		// FindPp looks the car up 0.2 s later and only then sets AiMode1, so no inputs are written
		// before the car reference is found.
		Invoke("FindPp",0.2f);
        // Switches the camera once through the options handler before the options object is
        // hidden. triggerTut_7 uses CamChange to decide whether to switch again.
        HrOptions.GetComponent<HR_OptionsHandler>().ChangeCamera();
        HrOptions.SetActive(false);
		ParisaTutPanel.SetActive(false);
		gas = 2.0f;
		steer = 0;
		brake = 0;
		RayCastDone = false;	
		RayCastHitDone = false;				
	}	
	
	void StartNormalTime()
	{
		Time.timeScale = 1f;
	}
	public void FindPp()
    {
		StartPanel.SetActive(true);
        // The car is found by its clone name, and its children are then searched by name for the
        // two ray origins. If a name is not found, that field keeps its earlier value.
        PlayerCar = GameObject.Find("Caravan(Clone)");
		Transform[] list = PlayerCar.GetComponentsInChildren<Transform>();
        {
            foreach (Transform t in list)
            {
                if (t.gameObject.name == "RayCastRight")
                {
                    RayCasterRight = t.gameObject;
                }
                if (t.gameObject.name == "RayCastLeft")
                {
                    RayCasterLeft = t.gameObject;
                }
            }
        }
		AiMode1 = true;
	}
	void FixedUpdate()
	{
		if(AiMode1)
		{
			PlayerX = PlayerCar.transform.position.x;
			PlayerZ = PlayerCar.transform.position.z;
			
			PlayerCar.GetComponent<RCC_CarControllerV3>().gasInput = gas;
			PlayerCar.GetComponent<RCC_CarControllerV3>().steerInput = steer;
			PlayerCar.GetComponent<RCC_CarControllerV3>().brakeInput = brake;
		}
		if(AiMode2)
		{
			PlayerX = PlayerCar.transform.position.x;
			PlayerZ = PlayerCar.transform.position.z;
			
			PlayerCar.GetComponent<RCC_CarControllerV3>().gasInput = gas;
			PlayerCar.GetComponent<RCC_CarControllerV3>().steerInput = steer;
			PlayerCar.GetComponent<RCC_CarControllerV3>().brakeInput = brake;
			// Example: with the block at z 1000 and DistanceFromBlock 20, the final part starts
			// once the car reaches z 980.
			if(PlayerZ >= TutorialBlock3.transform.position.z - DistanceFromBlock && !finalTut)
			{
				finalTut = true;
				FinalPart1();
			}
		}
		
		if(PlayerCar)
		{
			// Example: with the police at z 300, the car at 296 marks a block and reaching 312
			// releases it. On the first release the brake button is held for 0.5 s. On the second
			// the police car is frozen and hidden after 1 s. Later releases do nothing.
			if(PlayerCar.transform.position.z <= PoliceCar.transform.position.z - 4 && !PoliceBlocked)
			{
				PoliceBlocked = true;
				policeChaseCounter++;
			}
			if(PlayerCar.transform.position.z >= PoliceCar.transform.position.z + 12 && PoliceBlocked)
			{
				PoliceBlocked = false;
				if(policeChaseCounter == 1)
				{
					Brake.GetComponent<RCC_UIController>().pressing = true;
					triggerTut_21();
					Invoke("BrakePlayer",0.5f);
				}
				else if(policeChaseCounter == 2)
				{
					triggerTut_22();
					PoliceCar.GetComponent<Rigidbody>().isKinematic = true;
					Invoke("PoliceOff",1f);
				}
			}
			
			// Only the second helicopter release shows the next message and hides the helicopter 1
			// s later.
			if(PlayerCar.transform.position.z <= helicopter.transform.position.z - 10 && !heliBlocked)
			{
				heliBlocked = true;
				heliChaseCounter++;
			}
			if(PlayerCar.transform.position.z >= helicopter.transform.position.z + 8 && heliBlocked)
			{
				heliBlocked = false;
				if(heliChaseCounter == 2)
				{
					triggerTut_42();
					Invoke("HeliOff",1f);					
				}
			}
			
		}		
	}
	/// <summary>
	/// Steers toward the outer side for a time that shrinks as the car gets further from the
	/// centre, then starts the crash.
	/// </summary>
	void FinalPart1()
	{		
		// Example: at x 1 the car steers at 1 for 0.4 s, at x 3 for 0.1 s, and at x 5 it goes
		// straight to FinalPart2 with its current steer. Negative x mirrors this with steer -1.
		if(PlayerX >= 0 && PlayerX < 2) //players right
		{			
			steer = 1;
			Invoke("FinalPart2",0.4f);
		}
		else if(PlayerX >= 2 && PlayerX < 4) //players right
		{			
			steer = 1;
			Invoke("FinalPart2",0.1f);
		}
		else if(PlayerX >= 4) //players right
		{			
			FinalPart2();
		}
		
		else if(PlayerX < 0 && PlayerX > -2) //players left
		{			
			steer = -1;
			Invoke("FinalPart2",0.4f);
		}
		else if(PlayerX <= -2 && PlayerX > -4) //players left
		{			
			steer = -1;
			Invoke("FinalPart2",0.1f);
		}
		else if(PlayerX <= -4) //players left
		{			
			FinalPart2();
		}
	}
	void FinalPart2()
	{
		// Invoke counts scaled time, so the delay before FinalPart3 lasts Tiemscale01Duration
		// divided by FinalTimescale01 real seconds.
		Time.timeScale = FinalTimescale01;			
		FinalScreen.SetActive(true);		
		// Full gas and brake, with steer of the opposite sign to the car's side of x = 0.
		// FixedUpdate keeps applying these while AiMode2 stays set.
		if(PlayerX >= 0) //players right
		{
			gas = 5;
			brake = 5;
			steer = -2;
		}
		else if(PlayerX < 0) //players left
		{
			gas = 5;
			brake = 5;
			steer = 2;
		}		
		Invoke("FinalPart3",Tiemscale01Duration);		
	}
	void FinalPart3()
	{
		Time.timeScale = FinalTimescale02;		
	}
	void HeliOff()
	{
		helicopter.SetActive(false);
	}
	void PoliceOff()
	{
		PoliceCar.SetActive(false);
	}
	void Update()
	{
		if(AiMode1)
		{
			// Casts at most about once per 0.1 s of scaled time while AiMode1 is set. The timer
			// keeps growing when the mode is off.
			if(timer >= 0.1f && !RayCastDone)
			{
				RayCastDone = true;
				ShootRay();
				timer = 0;
			}
		}
		timer = timer + Time.deltaTime;
	}
	void ShootRay()
	{
		RayCastDone = false;
		RaycastHit hit;
		// Each ray follows its origin's forward axis. The right ray is cast only if the left one
		// misses, so hit describes whichever ray hit.
		Vector3 fwd = RayCasterLeft.transform.TransformDirection (Vector3.forward);
		Vector3 fwd2 = RayCasterRight.transform.TransformDirection (Vector3.forward);
		if (Physics.Raycast (RayCasterLeft.transform.position, fwd, out hit, DistanceToCheck) || Physics.Raycast (RayCasterRight.transform.position, fwd2, out hit, DistanceToCheck))
		{
			// Only layer 9 starts a swerve. Further hits are ignored until GoForward resets the
			// flag 0.8 s later.
			if (hit.transform.gameObject.layer == 9 && !RayCastHitDone)
			{				
				RayCastHitTrue();	
				RayCastHitDone = true;
			}
		}
	}
	void RayCastHitTrue()
	{
		// Steers with the opposite sign to the car's side of x = 0, then goes back to straight
		// driving.
		if(PlayerX > 0) //players right
		{
			steer = -1;
		}
		else if(PlayerX <= 0) //players left
		{
			steer = 1;
		}		
		Invoke("GoForward",0.8f);
	}
	void GoForward()
	{		
		// Restores the default inputs and re-arms obstacle swerving.
		gas = 2.0f;
		steer = 0;
		brake = 0;
		RayCastHitDone = false;
	}
	public void triggerTut01()
	{
		// The first message also hides the start panel and stays up for 4.5 s.
		Sentence1.text = Tut0[0];
		Sentence2.text = Tut0[1];	
		StartPanel.SetActive(false);	
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",4.5f);
	}
	public void triggerTut02()
	{
		Sentence1.text = Tut0[2];
		Sentence2.text = Tut0[3];
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",3.7f);
	}
	public void triggerTut03()
	{
		// The same swerve as RayCastHitTrue, held for 0.3 s and shown without text.
		if(PlayerX > 0) //players right
		{
			steer = -1;
		}
		else if(PlayerX <= 0) //players left
		{
			steer = 1;
		}
		Invoke("GoForward",0.3f);
	}
	public void triggerTut04()
	{
        HrOptions.SetActive(true);
		Sentence1.text = Tut0[4];
		Sentence2.text = Tut0[5];
		ParisaTutPanel.SetActive(true);
		// Puts the next trigger 450 ahead. Four seconds later AiMode1Off stops FixedUpdate writing
		// inputs and Update casting rays.
		Tuts[0].transform.position = new Vector3(Tuts[0].transform.position.x,Tuts[0].transform.position.y,PlayerCar.transform.position.z + 450);
		Invoke("AiMode1Off",4);
		Invoke("ParisaTutOff",4.5f);
	}
	public void triggerTut_1()
	{
		Sentence1.text = Tut1[0];
		Sentence2.text = Tut1[1];
		ParisaTutPanel.SetActive(true);
		
		// Blocks go 300 and 500 ahead and the next trigger 800 ahead, so the car meets both blocks
		// first.
		TutorialBlock1.transform.position = new Vector3(TutorialBlock1.transform.position.x,TutorialBlock1.transform.position.y,PlayerCar.transform.position.z + 300);
		TutorialBlock2.transform.position = new Vector3(TutorialBlock2.transform.position.x,TutorialBlock2.transform.position.y,PlayerCar.transform.position.z + 500);
		
		Tuts[1].transform.position = new Vector3(Tuts[1].transform.position.x,Tuts[1].transform.position.y,PlayerCar.transform.position.z + 800);
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_11()
	{
		Destroy(TutorialBlock1.gameObject);
		Sentence1.text = Tut1[2];
		Sentence2.text = Tut1[3];
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",3f);
	}
	public void triggerTut_12()
	{
		Destroy(TutorialBlock1.gameObject);
		Sentence1.text = Tut1[4];
		Sentence2.text = Tut1[5];
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",3f);
	}
	public void triggerTut_13()
	{
		Destroy(TutorialBlock2.gameObject);
		Sentence1.text = Tut1[6];
		Sentence2.text = Tut1[7];
		ParisaTutPanel.SetActive(true);
		// Putting the police start z 200 behind the car makes Tutorial_PoliceCarAI treat the chase
		// as already begun. The brake button is held for 0.7 s.
		PoliceCar.GetComponent<Tutorial_PoliceCarAI>().DistanceToStartFirst = PlayerCar.transform.position.z - 200;
		PoliceCar.GetComponent<AudioSource>().enabled = true;
		Brake.GetComponent<RCC_UIController>().pressing = true;
		Invoke("BrakePlayer",0.7f);
		Invoke("ParisaTutOff",3f);
	}
	public void triggerTut_14()
	{
		Destroy(TutorialBlock2.gameObject);
		Sentence1.text = Tut1[8];
		Sentence2.text = Tut1[9];
		ParisaTutPanel.SetActive(true);
		Brake.GetComponent<RCC_UIController>().pressing = true;
		Invoke("BrakePlayer",0.8f);
		Invoke("ParisaTutOff",3f);
	}
	public void triggerTut_2()
	{
		Sentence1.text = Tut2[0];
		Sentence2.text = Tut2[1];		
		// The same police start as triggerTut_13, with the brake held for 0.8 s.
		PoliceCar.GetComponent<Tutorial_PoliceCarAI>().DistanceToStartFirst = PlayerCar.transform.position.z - 200;
		PoliceCar.GetComponent<AudioSource>().enabled = true;
		Brake.GetComponent<RCC_UIController>().pressing = true;
		ParisaTutPanel.SetActive(true);
		Invoke("BrakePlayer",0.8f);
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_21()
	{
		Sentence1.text = Tut2[2];
		Sentence2.text = Tut2[3];
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_22()
	{
		Sentence1.text = Tut2[4];
		Sentence2.text = Tut2[5];
		ParisaTutPanel.SetActive(true);
		Tuts[2].transform.position = new Vector3(Tuts[2].transform.position.x,Tuts[2].transform.position.y,PlayerCar.transform.position.z + 250);
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_3()
	{
		Sentence1.text = Tut3[0];
		Sentence2.text = Tut3[1];
		ParisaTutPanel.SetActive(true);
		// Shows the Camera object that Start hid.
		Camera.SetActive(true);
		Tuts[3].transform.position = new Vector3(Tuts[3].transform.position.x,Tuts[3].transform.position.y,PlayerCar.transform.position.z + 300);
		Invoke("ParisaTutOff",3.5f);
	}	
	public void triggerTut_4()
	{
		Sentence1.text = Tut4[0];
		Sentence2.text = Tut4[1];		
		ParisaTutPanel.SetActive(true);
		// Resets the helicopter to its default speed before starting its chase.
		helicopter.GetComponent<PoliceHelicopter>().Speed = helicopter.GetComponent<PoliceHelicopter>().DefaultSpeed;
		helicopter.GetComponent<PoliceHelicopter>().StartChase = true;
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_41()
	{
		Sentence1.text = Tut4[2];
		Sentence2.text = Tut4[3];		
		ParisaTutPanel.SetActive(true);
		helicopter.GetComponent<BoxCollider>().enabled = false;
		Invoke("ParisaTutOff",3.5f);
	}
	public void triggerTut_42()
	{
		Sentence1.text = Tut4[4];
		Sentence2.text = Tut4[5];	
		ParisaTutPanel.SetActive(true);
		Tuts[4].transform.position = new Vector3(Tuts[4].transform.position.x,Tuts[4].transform.position.y,PlayerCar.transform.position.z + 250);
		Invoke("ParisaTutOff",2.8f);
	}
	public void triggerTut_5()
	{
		Sentence1.text = Tut5[0];
		Sentence2.text = Tut5[1];
		ParisaTutPanel.SetActive(true);
		Invoke("ParisaTutOff",2.8f);
		Tuts[5].transform.position = new Vector3(Tuts[5].transform.position.x,Tuts[5].transform.position.y,PlayerCar.transform.position.z + 250);
	}
	public void triggerTut_6()
	{
		Sentence1.text = Tut6[0];
		Sentence2.text = Tut6[1];
		ParisaTutPanel.SetActive(true);
		Tuts[6].transform.position = new Vector3(Tuts[6].transform.position.x,Tuts[6].transform.position.y,PlayerCar.transform.position.z + 250);
		Invoke("ParisaTutOff",2.8f);
	}
	public void triggerTut_7()
	{
		// AiMode2 makes FixedUpdate drive the car again and watch for TutorialBlock3. The block is
		// placed 150 ahead, and the inputs are reset to straight at gas 2.
		AiMode2 = true;
		HrOptions.SetActive(false);
		TutorialBlock3.SetActive(true);
		TutorialBlock3.transform.position = new Vector3(TutorialBlock3.transform.position.x,TutorialBlock3.transform.position.y,PlayerCar.transform.position.z + 150);
		gas = 2.0f;
		brake = 0;
		steer = 0;
		// Calls ChangeCamera when CamChange is odd, such as 1 or 3, and not when it is 0 or 2.
		if(CamChange%2 != 0 || CamChange == 1)
		{
			HrOptions.GetComponent<HR_OptionsHandler>().ChangeCamera();
		}
	}
	void AiMode1Off()
	{
		AiMode1 = false;
	}
	void BrakePlayer()
	{
		Brake.GetComponent<RCC_UIController>().pressing = false;
	}
	void ParisaTutOff()
	{		
		ParisaTutPanel.SetActive(false);
	}
    
    /// <summary>
    /// Counts calls to AaCameraChanged; only its parity is read, in triggerTut_7.
    /// </summary>
    public int CamChange;
    public void AaCameraChanged ()
	{
        CamChange++;
	}
}
