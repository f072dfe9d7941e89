/*
 * Runs when the home screen starts. It picks an ad interval from the stored StartGame count and
 * may show a comment prompt once, then resets RepeatCounter and bumps HomeVisitCounter. The
 * prompt's button tries to open a store details page through Android intents and, 1.5 seconds
 * later, records the comment as done and hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Highway_Racer.Scripts;

public class AdsForReturnHome : MonoBehaviour
{

	private string UNIT_CODE_AFRH = "YOUR_AD_UNIT_CODE";

	public int ShowVideoAd;

	private bool videoShow = false;

	public GameObject CommentPanel;


	// Use this for initialization
	void Start()
	{
		videoShow = true;


		int StCounter = PlayerPrefsX.GetInt("StartGame");
		// From the tenth start on, the interval drops from 5 to 3; a count of 9 gives 5 and 10
		// gives 3.
		if(StCounter >= 10) // Tedad Tekrar Game For Adding Inter Video On Home
        {
			ShowVideoAd = 3;
        }else
        {
			ShowVideoAd = 5;
        }


        #region Ask Comment
        // The prompt needs all four conditions: no comment recorded, not the first home visit,
        // never asked before, and a StartGame count found in the list. A count of 8 shows it; 9
        // does not.
        if (PlayerPrefsX.GetInt("CommentDone") != 1)
        {
            if (PlayerPrefsX.GetInt("HomeVisitCounter") != 0)
            {
                if (PlayerPrefsX.GetInt("CommentAsk") == 0)
                {
                    List<int> commentList = new List<int>();

					commentList.Add(3);
					commentList.Add(5);
					commentList.Add(8);
					commentList.Add(11);
					commentList.Add(14);
					commentList.Add(17);
					commentList.Add(20);
					commentList.Add(25);
					commentList.Add(30);
					commentList.Add(35);

					commentList.Add(40);
					commentList.Add(45);
					commentList.Add(50);
					commentList.Add(55);
					commentList.Add(60);
					commentList.Add(65);
					commentList.Add(70);
					commentList.Add(75);
					commentList.Add(80);
					commentList.Add(85);

					commentList.Add(90);
					commentList.Add(95);
					commentList.Add(100);

					if (commentList.Contains(StCounter))
                    {
						videoShow = false;
						CommentPanel.SetActive(true);

						// Storing CommentAsk as 1 makes the check above fail on later starts, so
						// the prompt appears at most once.
						PlayerPrefsX.SetInt("CommentAsk", 1);
                    }
				}
            }

        }
        #endregion Ask Comment

		PlayerPrefsX.SetInt("RepeatCounter", 0);

		// Incremented after the check above, so on the very first visit the stored value is still
		// 0 and no prompt can appear.
		PlayerPrefsX.SetInt("HomeVisitCounter", PlayerPrefsX.GetInt("HomeVisitCounter") + 1);
	}

    public void CloseComment()
    {
		CommentPanel.SetActive(false);
	}


    public void CommentBtn()
    {
        if (PlayerPrefsX.GetInt("CommentDone") != 1)
        {

            // Any exception from the Java calls is caught and discarded, so CommentDone is
            // scheduled whether or not the intent started.
            try
            {
                // Builds an ACTION_EDIT intent for a store app's details page, restricted to one
                // package, and starts it from Unity's current activity.
                AndroidJavaClass broadcastClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri");
                intent.Call<AndroidJavaObject>("setAction", broadcastClass.GetStatic<string>("ACTION_EDIT"));
                intent.Call<AndroidJavaObject>("setData", uri.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.Ralmevan.RaceAndChase"));
                intent.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intent);
            }
            catch (Exception)
            {
             
            }
            Invoke("CommentDone", 1.5f);
        }
    }
    private void CommentDone()
    {
        PlayerPrefsX.SetInt("CommentDone", 1);
        CommentPanel.SetActive(false);
    }

}
