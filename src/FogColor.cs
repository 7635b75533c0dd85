using UnityEngine;

public class FogColor : MonoBehaviour {

	public string strColor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// strColor must be Orange, Red or Blue to change the torch shown.
	/// </summary>
	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			Col.gameObject.GetComponent<PlayerController>().ChangeColor(strColor);

		}
	}
}
