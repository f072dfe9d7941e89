/*
 * Declares a component with only an empty public constructor.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class HomeDelayVideo : MonoBehaviour {




    public HomeDelayVideo()
    {
    }

}
