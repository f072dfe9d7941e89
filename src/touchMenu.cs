/*
 * On MouseDown, opens the billboard's UI panel only when its ADBillboard _touch flag is set.
 */
using UnityEngine;

public class touchMenu : MonoBehaviour {
    public GameObject BillBoard;
    
public void MouseDown()
{
    if(BillBoard.GetComponent<ADBillboard>()._touch)
    {
        BillBoard.GetComponent<ADBillboard>().OpenUIPanel();

    }    
    }
}
