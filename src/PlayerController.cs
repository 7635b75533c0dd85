/*
 * Moves the player on a grid: releasing W starts a 20-frame forward step and releasing A or D
 * starts a 90-degree turn, each advanced once per frame in Update, and the position is then
 * snapped to whole units. Moves and turns share StepCounter and timer. R reloads the level and
 * Escape quits.
 */
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour {

	public string flameColor;
	public float speed;
	private float StepCounter;
	private bool isForward;
	private bool isLeft;
	private bool isRight;
	public GameObject TorchOrange;
	public GameObject TorchRed;
	public GameObject TorchBlue;
	private float timer = 10f;
	private Animator anim;
	public AudioClip Steps;
	public AudioClip Torch;
	public AudioSource aSource;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if(Input.GetKeyUp(KeyCode.W))
		{
			isForward = true;
            aSource.PlayOneShot(Steps);
            Invoke("StopSound", 1f);
            
		}

		// Turns are blocked while moving or while turning the other way; W is not blocked, so a
		// step queued mid-turn waits for the turn to end.
		if(Input.GetKeyUp(KeyCode.D) && !isLeft && !isForward)
		{
			isRight = true;
		}
		
		if(Input.GetKeyUp(KeyCode.A) && !isRight  && !isForward)
		{
			isLeft = true;
		}


		if(isForward && !isLeft && !isRight )
		{

		timer -= Time.deltaTime;
		if(timer >= 0)
		{
			// At speed units per frame, a step covers 20 × speed units, and then the counter and
			// timer reset.
			if (StepCounter < 20) {
				StepCounter =  StepCounter + 1;
				transform.Translate(Vector3.forward * speed);
				isForward = true;
				anim.SetBool("isMoving",isForward);
			} else {
				StepCounter = 0;
				timer = 10;
				isForward = false;
				anim.SetBool("isMoving",isForward);
			}
			} else {
				timer  = 10;

			}

		}

		if(isLeft)
		{
			// Five degrees a frame for 18 frames gives 90 degrees.
			isLeft = RotateSlow(-5);
		}
		if(isRight)
		{
			isRight = RotateSlow(5);
		}

		// A step of less than half a unit rounds back, so x at 3 moved by 0.4 becomes 3 again.
		transform.position = new Vector3((float)Math.Round(transform.position.x, 0),
		                                 (float)Math.Round(transform.position.y, 0),
		                                 (float)Math.Round(transform.position.z, 0));

	}

    public void StopSound()
    {
        aSource.Stop();
    }

	bool RotateSlow( float Angel)
	{
		timer -= Time.deltaTime;
		if(timer >= 0)
		{
			if (StepCounter < 18) {
				StepCounter =  StepCounter + 1;
				gameObject.transform.Rotate(Vector3.up * Angel);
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

	public void ChangeColor(string color)
	{
		// Strings other than Orange, Red and Blue are stored but leave the torches as they were.
		flameColor = color;

		if (color == "Orange") {
			TorchBlue.SetActive(false);
			TorchOrange.SetActive(true);
			TorchRed.SetActive(false);
		}
		else if( color == "Red")
		{
			TorchBlue.SetActive(false);
			TorchOrange.SetActive(false);
			TorchRed.SetActive(true);
		}
		else if (color == "Blue")
		{
			TorchBlue.SetActive(true);
			TorchOrange.SetActive(false);
			TorchRed.SetActive(false);
		}

				
	}
}
