/*
 * Each time the player leaves this trigger, it turns the object a quarter turn about its local z
 * axis, 5 degrees a frame for 18 frames.
 */
using UnityEngine;

public class TurnClockScript : MonoBehaviour {

	private float StepCounter;
	private bool isRotate;
	public float angel;
	private float timer = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(isRotate)
		{
			isRotate = RotateSlow(5);
		}
	}

	void OnTriggerExit(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			// Leaving again mid-turn changes nothing, since the turn already running just
			// continues.
			isRotate = true;

		}
		
	}
	
	public bool RotateSlow(float Angel)
	{
		
		timer -= Time.deltaTime;
		if(timer >= 0)
		{
			if (StepCounter < 18) {
				StepCounter =  StepCounter + 1;
				gameObject.transform.Rotate(Vector3.forward * Angel);
				return true;
			} else {
				StepCounter = 0;
				timer = 10;
				
				return false;
			}
		} else {
			timer  = 10;
			
			return false;
		}
		
	}
}
