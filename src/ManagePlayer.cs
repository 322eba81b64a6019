/*
 * Runs a team of characters that share one position, with exactly one active at a time. Each
 * character has its own set of objects tagged Player1, Player2 and so on. Only the active
 * character's set is shown. Each frame it shows the remaining lives, keeps the other characters on
 * top of the active one, handles swap input, activates the new character's set, and respawns the
 * character after a fall. When no lives are left, the game freezes and a game-over box offers
 * restart or quit.
 */
using System;
using UnityEngine;

	[System.Serializable]
	public class ManagePlayer : MonoBehaviour {

		public GameObject[] players = new GameObject[3];//criador de players, de	acordo com a quantidade de players
		public int swapIntervalSeconds = 1;

		public int playerLifes = 3;
		public GameObject playerLifesGUI;
		public int yKillHeight = -20;

		public bool gameOver;
		
		public GameObject spawn;
		
		/// <summary>
		/// Slot i holds the objects tagged "Player" + (i + 1), so slot 0 holds the Player1 objects.
		/// </summary>
		private UnityScript.Lang.Array levels = new UnityScript.Lang.Array(typeof(int), typeof(GameObject));
		private int activePlayer; 
		
		private int lastPlayer;
		private float lastSwap;

		public void Start () {
			// This resets the time scale, which is needed because game over sets it to 0 and
			// reloading the scene alone does not restore it.
			Time.timeScale = 1;
			lastSwap = Time.time;
			for (int i = 0 ; i < players.Length ; ++i) {
				// activePlayer starts at 0, so every set except the Player1 set is hidden.
				levels[i] = GameObject.FindGameObjectsWithTag ("Player" + (i + 1));//creanto um nivel  com todos os platforms do mesmo plano
				if (activePlayer != i) {
					foreach (GameObject level in (GameObject[])levels[i]) {
						level.SetActive (false);
					}
				}
			}
		}
		
		public void Update () {
			playerLifesGUI.GetComponent<GUIText>().text = playerLifes.ToString();
			
			// Syncing positions first means a newly chosen character appears where the previous
			// one was.
			updatePlayerPosition ();
			manageSwapRequisition ();
			swapPlayer ();
			if (isDead ())
				respawnPlayer ();
		}
		
		public bool isDead () {
			// A y value below yKillHeight counts as dead. For example, with the default of -20, y
			// = -20.5 is dead.
			return players[activePlayer].transform.position.y < yKillHeight;
		}
		
		public void respawnPlayer () {
			// Starting with 3 lives, there are three respawns. The fourth fall ends the game.
			if (playerLifes > 0) {
				--playerLifes;
				resetPlatforms();
				// Only the active character is moved here. The others follow on the next
				// updatePlayerPosition.
				players[activePlayer].transform.position = spawn.transform.position;
			}
			else {
				gameOver = true;
				Time.timeScale = 0;
			}
		}
		 
		public void resetPlatforms () {
			for (int i = 0 ; i < levels.length ; ++i) {
				foreach (GameObject level in (GameObject[])levels[i]) {
					if (level.GetComponent<Platform>())
						level.GetComponent<Platform>().returnToStart();
				}
			}
		}

		public void swapPlayer () {
			// This only acts right after a swap, because manageSwapRequisition deactivated the
			// chosen character's predecessor. Every object in the active set must carry a
			// Platform.
			if (!players[activePlayer].activeSelf) {
				players[activePlayer].SetActive(true);
				
				for (int i = 0 ; i < levels.length ; ++i) {
					if (i == activePlayer) {
						foreach (GameObject level in (GameObject[])levels[i]) {
							// Falling platforms are handed to returnToStart rather than being
							// activated directly.
							if (level.GetComponent<Platform>().falls) {
								level.GetComponent<Platform>().returnToStart();
							} else {
								level.SetActive(true);
							}
						}
					} else {
						foreach (GameObject level in (GameObject[])levels[i]) {
							level.SetActive(false);
						}
					}
				}
			}
		}

		public void updatePlayerPosition () {
			for (int i = 0 ; i < players.Length ; ++i) {
				if (i != activePlayer) {
					players[i].transform.position = players[activePlayer].transform.position;
				} 
			}
		}

		public int getActivePlayer () {
			return activePlayer;
		}


		public void manageSwapRequisition () {
			// Time.time - swapIntervalSeconds > lastSwap allows at most one swap per interval. Swapping
			// right from the last index wraps around to 0.
			if (Input.GetAxisRaw("Swap right") > 0 && Time.time - swapIntervalSeconds > lastSwap) {
				lastSwap = Time.time;
				players[activePlayer].SetActive(false);
				if (activePlayer >= 0 && activePlayer < players.Length - 1)
					activePlayer++;
				else
					activePlayer = 0;


			}
			if (Input.GetAxisRaw("Swap left") > 0 && Time.time - swapIntervalSeconds > lastSwap) {
				lastSwap = Time.time;
				players[activePlayer].SetActive(false);
				// Swapping left from index 0 wraps around to players.Length - 1. For example, with
				// 3 players it goes to 2.
				if (activePlayer > 0 && activePlayer <= players.Length - 1)
					activePlayer--;
				else
					activePlayer = players.Length - 1;
				
			}
		}
		public void OnGUI () {
			if (gameOver){
			GUI.Box(new Rect(580,90,200,210), "Game Over.");
		
		  if (GUI.Button (new Rect (600,150,150,50), "Reiniciar")) {
			  // This reloads scene index 1, which resets lives and platforms.
			  Application.LoadLevel(1);
		  }
		  
		  if (GUI.Button (new Rect (600,210,150,50), "Sair")) {
		  Application.Quit();
		  }
		}
		}
	}
