/*
 * ClosePanel deactivates the object this component sits on, not Panel. OpenPanel activates Panel
 * only if one is assigned.
 */
using UnityEngine;

public class PanelBackBtn : MonoBehaviour
{
    public GameObject Panel;

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void OpenPanel()
    {
        if(Panel)
        {
            Panel.SetActive(true);
        }
    }
}
