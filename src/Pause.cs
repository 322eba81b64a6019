/*
 * Pressing the Pause axis freezes time by zeroing the time scale; only the Back button restores
 * it.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public bool isPaused;
	bool togglePause = true;

	void Start () 
	{
		isPaused = false;
	}

	void Update () 
	{	
		// togglePause makes a held key act once; it rearms only after the axis returns to zero.
		if(togglePause && Input.GetAxis ("Pause") > 0)
		{
			Debug.Log(Input.GetAxis ("Pause"));
			if(isPaused == false)
			{
				isPaused = true;
				Time.timeScale = 0.0f;
			}
			togglePause = false;
		}

		if(Input.GetAxis ("Pause") == 0)
			togglePause = true;
	}

	void OnGUI()
	{
		if(isPaused)
		{
			GUI.Box (new Rect(580, 90, 200, 210), "");

			if(GUI.Button (new Rect(600, 150, 150, 50), "Back"))
			{
				isPaused = false;
				Time.timeScale = 1.0f;	
			}

			if(GUI.Button (new Rect(600, 210, 150, 50), "Quit"))
			{
				Application.Quit();
			}
		}
	}
}
