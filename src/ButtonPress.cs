/*
 * Counts presses through Increase, and once count exactly equals counter it raises vorotaReshetka
 * 2 units a frame for 18 frames (36 units in all), then stops for good.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {

	public int counter;
	public int count;
	private float StepCounter;
	private float timer = 10f;
	private bool isActive = true;
	public GameObject vorotaReshetka;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(count == counter && isActive)
		   isActive =  UP();


	}

	bool UP()
	{

		timer -= Time.deltaTime;
		// The timer only falls while raising, and if it runs out first the lift ends early.
		if(timer >= 0)
		{
			if (StepCounter < 18) {
				StepCounter =  StepCounter + 1;
				vorotaReshetka.transform.Translate(Vector3.up * 2);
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

	public void Increase()
	{
		count++;
	}
}
