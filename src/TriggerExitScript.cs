/*
 * Loads the scene numbered levelID one second after the player enters.
 */
using UnityEngine;

public class TriggerExitScript : MonoBehaviour {

	public int levelID;


	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			Invoke("NextLevel", 1f);
		}
	}

	void NextLevel()
	{
		Application.LoadLevel(levelID);
	}
}
