/*
 * Shows the first menu tutorial object when the saved TutorialLevel is 1, the second when it is 2
 * or 3, and neither otherwise.
 */
using UnityEngine;
using Highway_Racer.Scripts;
public class TutorialManagerMenu : MonoBehaviour 
{
	public GameObject Tutorial01;
	public GameObject Tutorial02_03;
	
	void Start () 
	{
		Tutorial01.SetActive(false);
		Tutorial02_03.SetActive(false);
		if(PlayerPrefsX.GetInt("TutorialLevel") == 1)
		{
			Tutorial01.SetActive(true);
		}
		else if(PlayerPrefsX.GetInt("TutorialLevel") == 2 || PlayerPrefsX.GetInt("TutorialLevel") == 3)
		{
			Tutorial02_03.SetActive(true);
		}
	}
	
	
}
