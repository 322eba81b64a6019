/*
 * An object tagged Player entering this trigger freezes time and opens a finish dialog whose
 * buttons reload scene 1 or quit.
 */
using UnityEngine;

public class finishGame : MonoBehaviour {
	public bool endGame;
	bool togglePause = true;
	// Use this for initialization
	void Start () {
		endGame = false;
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{		
			Time.timeScale = 0.0f;		
			endGame = true;
		}
	}

	void OnGUI()
	{
		if(endGame)
		{
			GUI.Box (new Rect(580, 90, 200, 210), "Voce completou o tutorial.");
		
			if(GUI.Button (new Rect(600, 150, 150, 50), "Reiniciar"))
			{
				Application.LoadLevel(1);
				// Time scale carries over a scene load, so it is reset to one.
				Time.timeScale = 1.0f;	
			}
			
			if(GUI.Button (new Rect(600, 210, 150, 50), "Sair"))
			{
				Application.Quit();
			}
		}
	}
}
