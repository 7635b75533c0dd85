/*
 * Snaps this object's position to the nearest whole unit on every axis each frame, so it stays on
 * the grid.
 */
using UnityEngine;
using System;

public class RoundController : MonoBehaviour {


	
	// Update is called once per frame
	void Update ()
	{
		transform.position = new Vector3((float)Math.Round(transform.position.x, 0), 
		                                   (float)Math.Round(transform.position.y, 0),
		                                   (float)Math.Round(transform.position.z, 0));
	}


}
