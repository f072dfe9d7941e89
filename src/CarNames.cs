/*
 * Each frame reads the saved selected-car index into i and prints the car name at that index.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.UI;

public class CarNames : MonoBehaviour {

	public Text CarInfoText;
	public Image CarLogoUI;
	public string[] carNames;
	public string[] carInfos;
	public Image[] carIcons;
	public int i;

	// Update is called once per frame
	void Update() {
		i = PlayerPrefsX.GetInt("SelectedPlayerCarIndex");
		print (carNames [i]);

	}
	
}
