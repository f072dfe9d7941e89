using UnityEngine;

public class ADBillboard : MonoBehaviour
{
    /// <summary>
    /// Set in the scene; touchMenu opens the panel only while it is true.
    /// </summary>
    public bool _touch;

    public GameObject UIPanel;

    public void OpenUIPanel()
    {
        UIPanel.SetActive(true);
    }
}
