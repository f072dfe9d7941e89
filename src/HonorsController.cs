/*
 * Keeps inspector-assigned text fields for weekly and monthly honor ranks 1, 2, 3 and 10, plus
 * week, month and connection panels. Its lifecycle methods are empty, and GetHonorCount is the
 * only working logic.
 */
using Localization.Managers;
using Network.Model;
using Network;
using Network.Request;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HonorsController : MonoBehaviour
{
    [Header("Honor Week Texts")]
    public Text HonorW1;

    public Text HonorW2;

    public Text HonorW3;

    public Text HonorW10;

    [Header("Honor Month Texts")]
    public Text HonorM1;

    public Text HonorM2;

    public Text HonorM3;

    public Text HonorM10;

    [Header("Panels")]
    public GameObject Week;

    public GameObject Month;

    public GameObject Connection;


    #region UnityFunctions
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
    }
    #endregion

    #region PrivateFunctions
    /// <summary>
    /// Returns the Count of the first achievement matching both rank and type, cast to int. If
    /// nothing matches, including an empty list, it returns 0.
    /// </summary>
    private static int GetHonorCount(List<Achievement> achs, AchievementType achType, int rank)
    {
        foreach(var ach in achs)
        {
            if (ach.Rank == rank && ach.Type == achType)
                return (int)ach.Count;
        }
        return 0;
    }
    #endregion
}
