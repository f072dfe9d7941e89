/*
 * Routes the car's trigger contacts to the tutorial script. OnTriggerEnter matches the other
 * object's name against a fixed list and calls the matching Tutorial method on the object found by
 * name in Start. Each matched trigger object is destroyed right after, so it fires once. The
 * helicopter chase trigger is the one exception.
 */
using UnityEngine;
using Highway_Racer.Scripts;
public class TutorialTriggers : MonoBehaviour
{
	public GameObject Ralmevan;	
	void Start()
	{
		if(PlayerPrefsX.GetInt("TutorialLevel") != 0)
		{
			this.gameObject.GetComponent<TutorialTriggers>().enabled = false;
		}
		Ralmevan = GameObject.Find("_RalmevanTutorial");
	}	
		
	public void OnTriggerEnter(Collider other)
	{
		// Names must match exactly, including spaces and parentheses as in Tut (1). An unmatched
		// name does nothing.
		if(other.gameObject.name == "Tut_01")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut01();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut_02")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut02();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut_03")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut03();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut_04")//HrOptions
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut04();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (1)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_1();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Fail01")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_11();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Success01")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_12();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Fail02")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_13();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Success02")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_14();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (2)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_2();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (3)")//Camera
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_3();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (4)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_4();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "HelicopterChase")
		{
			// Not destroyed, so triggerTut_41 runs again on every entry.
			Ralmevan.GetComponent<Tutorial>().triggerTut_41();
		}
		else if(other.gameObject.name == "Tut (5)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_5();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (6)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_6();			
			Destroy(other.gameObject);
		}
		else if(other.gameObject.name == "Tut (7)")
		{
			Ralmevan.GetComponent<Tutorial>().triggerTut_7();			
			Destroy(other.gameObject);
		}
	}
}
