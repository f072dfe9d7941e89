/*
 * Opens the URL held in insta through Application.OpenURL.
 */
using UnityEngine;


public class OpenUrl : MonoBehaviour
{
    public string insta;

    public void OpenInsta()
    {
        Application.OpenURL(insta);
    }
}
