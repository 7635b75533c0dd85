/*
 * When an object tagged Stone enters this trigger, it adds one to the ButtonPress count on
 * GameController and plays the sound once.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

	public GameObject GameController;
	public AudioClip sound;
	public AudioSource aSource;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "Stone")
		{
			GameController.GetComponent<ButtonPress>().Increase();
            aSource.PlayOneShot(sound);
		}
	}
}
