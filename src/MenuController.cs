using UnityEngine;

public class MenuController : MonoBehaviour 
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			
			// Quit has no effect inside the Unity editor.
			Application.Quit(); 
           
		}

    }

    public void BtnStartClick()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }
}
