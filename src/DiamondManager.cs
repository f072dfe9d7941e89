/*
 * When ResetDiamond is set, Start overwrites the saved Diamond, Currency and XP with inspector
 * defaults. Each frame, the saved Diamond count is shown with current-culture thousands
 * separators.
 */
using UnityEngine;
using Highway_Racer.Scripts;
using UnityEngine.UI;

public class DiamondManager : MonoBehaviour {
    public Text Diamond;
    public int DefaultDiamond;
    public int DefaultCurrency;
    public int DefaultXp;
    public bool ResetDiamond;


	// Use this for initialization
	void Start () {
        if (ResetDiamond)
        {
            PlayerPrefsX.SetInt("Diamond", DefaultDiamond);
            PlayerPrefsX.SetInt("Currency", DefaultCurrency);
            PlayerPrefsX.SetInt("XP", DefaultXp);
        }
		
	}
	
	// Update is called once per frame
	void Update () {
        Diamond.text = PlayerPrefsX.GetInt("Diamond").ToString("N0");
	}
}
