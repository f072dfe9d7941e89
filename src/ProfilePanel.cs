/*
 * Runs a tabbed profile screen in which Panels and Btns are parallel arrays. One panel is shown,
 * and its header button is disabled and tinted SelectedColor. `start` holds the selected index:
 * OnEnable restores it and SwitchPanels updates it, so reopening returns to the last tab. On a
 * first start with TutorialProfile 0, a helper panel shows Talks[0] for 4 s. Off closes the login
 * subpanels and hides the whole object.
 */
using UnityEngine;
using UnityEngine.UI;
using Highway_Racer.Scripts;

public class ProfilePanel : MonoBehaviour
{
    [Header("Main Panels")]
    public GameObject[] Panels;
    [Header("Header Buttons")]
    public GameObject[] Btns;
    [Header("Colors")]
    public Color DefaultColor;
    public Color SelectedColor;
    [Header("parisa")]
    public GameObject ParisaPanel;
    public Text ParisaText;
    public string[] Talks;
    [Header("Login Panels")]
    public GameObject RecoverPanel;
    public GameObject ForgotPassPanel;
    public GameObject SubmitPanel;
    public GameObject ChangePanel;

    /// <summary>
    /// Survives disabling, so OnEnable reopens the last tab chosen.
    /// </summary>
    public int start = 3;
    void Start()
    {
        ParisaPanel.SetActive(false);
        if(PlayerPrefsX.GetInt("TutorialProfile") == 0)
        {
            ParisaPanel.SetActive(true);
            ParisaText.text = Talks[0];

            Invoke("ParisaOff", 4f);

        }
    }

    void ParisaOff()
    {
        // Storing 1 keeps the helper panel from showing on later starts.
        if (PlayerPrefsX.GetInt("TutorialProfile") == 0)
        {
            PlayerPrefsX.SetInt("TutorialProfile", 1);
        }
        ParisaPanel.SetActive(false);
    }

    void OnEnable()
    {
        // One index walks both arrays, so Btns needs at least as many entries as Panels.
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
            Btns[i].GetComponent<Button>().enabled = true;
            Btns[i].GetComponent<Image>().color = DefaultColor;
        }
        Panels[start].SetActive(true);
        Btns[start].GetComponent<Button>().enabled = false;
        Btns[start].GetComponent<Image>().color = SelectedColor;
    }

    public void SwitchPanels(int selectedPanel)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
            Btns[i].GetComponent<Button>().enabled = true;
            Btns[i].GetComponent<Image>().color = DefaultColor;
        }
        Panels[selectedPanel].SetActive(true);
        Btns[selectedPanel].GetComponent<Button>().enabled = false;
        Btns[selectedPanel].GetComponent<Image>().color = SelectedColor;

        start = selectedPanel;
    }

    public void Off()
    {
        RecoverPanel.SetActive(false);
        ForgotPassPanel.SetActive(false);
        SubmitPanel.SetActive(false);
        ChangePanel.SetActive(false);
        gameObject.SetActive(false);
    }
}
