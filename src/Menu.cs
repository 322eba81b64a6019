/*
 * Draws the main menu buttons. New Game loads scene index 1, and Exit quits the application.
 */
using System;
using UnityEngine;
	
	[System.Serializable]
	public class Menu : MonoBehaviour {
		
		public void OnGUI () {
		if (GUI.Button (new Rect (600,200,150,50), "New Game")) {
			Application.LoadLevel(1);
		}
		
		if (GUI.Button (new Rect (600,260,150,50), "Exit")) {
			Application.Quit();
		}
		
	}
}
