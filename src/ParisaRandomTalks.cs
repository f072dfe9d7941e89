/*
 * Shows one Talks entry at random each time the object is enabled. The integer Random.Range
 * excludes its upper bound, so any index from 0 to Length - 1 can be picked, and Talks needs at
 * least one entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParisaRandomTalks : MonoBehaviour
{

    public Text parisaText;

    public string[] Talks;
    void OnEnable()
    {
        parisaText.text = Talks[Random.Range(0, Talks.Length)];
    }
}
