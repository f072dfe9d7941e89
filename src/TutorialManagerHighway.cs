/*
 * Shows tutorial text in the highway scene when the saved TutorialLevel is 1. A start message
 * stays up for 6 s, and a final message appears once the game over panel is active. At that point
 * the level is advanced to 2.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.UI;
public class TutorialManagerHighway : MonoBehaviour
{
	[Header("UI Panels")]
	public GameObject GameOverPanel;
	
	[Header("Police")]
	public GameObject PoliceCar;
	public GameObject heli1;
	
	[Header("parisa talks")]	
	public GameObject ParisaStartTutorial;
	public GameObject ParisaFinalTutorial;
	public GameObject ParisaFinalTutorialBack;
	public Text text1;
	public Text text2;
	public Text textFinal1;
	public Text textFinal2;
	public string[] Tuts;
	
	
	void Start ()
	{
		ParisaStartTutorial.SetActive(false);
		ParisaFinalTutorialBack.SetActive(false);
		ParisaFinalTutorial.SetActive(false);
		if(PlayerPrefsX.GetInt("TutorialLevel") == 1)
		{
			heli1.SetActive(false);
			// At level 1 the helicopter is hidden and the police chase start distance is fixed at
			// 200.
			PoliceCar.GetComponent<RCC_PoliceCarAI>().DistanceToStartFirst = 200;
			ParisaStartTutorial.SetActive(true);
			
			text1.text = Tuts[0];
			text2.text = Tuts[1];
			Invoke("ParisaOff",6);
		}
		

	}
	void ParisaOff ()
	{
		ParisaStartTutorial.SetActive(false);
	}
	void Update ()
	{
		if(GameOverPanel.activeInHierarchy)
		{
			// Setting the level to 2 makes this branch run only on the first frame the game over
			// panel is active.
			if(PlayerPrefsX.GetInt("TutorialLevel") == 1)
			{
				PlayerPrefsX.SetInt("TutorialLevel",2);				
				ParisaFinalTutorialBack.SetActive(true);
				ParisaFinalTutorial.SetActive(true);
				textFinal1.text = Tuts[2];
				textFinal2.text = Tuts[3];	
			}
		}
	}
	public void ExitMenu ()
	{		
		// Leaving also moves level 1 on to 2, so this scene's start message does not show again.
		if(PlayerPrefsX.GetInt("TutorialLevel") == 1)
		{
			PlayerPrefsX.SetInt("TutorialLevel",2);
		}
	}
}
