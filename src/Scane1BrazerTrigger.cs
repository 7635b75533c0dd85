/*
 * When the player touches this trigger carrying the matching flameColor, it plays the sound and
 * lights fireGO. Over the next 18 frames it raises vorotaReshetka 2 units and tilts
 * platformRotatable 5 degrees per frame, for 36 units and 90 degrees in all.
 */
using UnityEngine;

public class Scane1BrazerTrigger : MonoBehaviour {

	public GameObject platformRotatable;
	private float StepCounter;
	private bool isRotate;
	public string flameColor;
	public GameObject fireGO;
	public AudioClip sound;
	public AudioSource aSource;
	private float timer = 10f;
	public float angel = 90;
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
					aSource.PlayOneShot(sound);
					fireGO.SetActive(true);
					isRotate =true;
				}

			}
	
		}
	}

	bool RotateSlow(float Angel)
	{
		timer -= Time.deltaTime;
		if(timer >= 0)
		{
			if (StepCounter < 18) {
				StepCounter =  StepCounter + 1;
				vorotaReshetka.transform.Translate(Vector3.up * 2);
				platformRotatable.transform.Rotate(Vector3.forward * Angel);
				// Clearing isActive on the first step stops the trigger from starting another run.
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
