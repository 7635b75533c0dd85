/*
 * Lights fireGO and adds one to the ButtonPress count on the player object itself when the player
 * enters carrying the matching flameColor.
 */
using UnityEngine;

public class Scane3Brazzer : MonoBehaviour {

	private float StepCounter;
	private bool isRotate;
	public string flameColor;
	public GameObject fireGO;
	private float timer = 10f;
	private bool isActive = true;
	public GameObject vorotaReshetka;

	// Update is called once per frame
	void Update ()
	{
		
		if(isRotate)
		{
			isRotate = RotateSlow(5);
		}
	}
	
	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			if(isActive)
			{
				if(Col.gameObject.GetComponent<PlayerController>().flameColor == flameColor)
				{
					Col.gameObject.GetComponent<ButtonPress>().Increase();
					fireGO.SetActive(true);
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// When it runs, it raises vorotaReshetka 2 units a frame for 18 frames and clears isActive,
	/// which disarms the trigger.
	/// </summary>
	bool RotateSlow(float Angel)
	{
		timer -= Time.deltaTime;
		if(timer >= 0)
		{
			if (StepCounter < 18) {
				StepCounter =  StepCounter + 1;
				vorotaReshetka.transform.Translate(Vector3.up * 2);
				isActive = false;
				return true;
			} else {
				StepCounter = 0;
				return false;
			}
		} else {
			timer  = 10;
			return false;
		}
		
	}
}
