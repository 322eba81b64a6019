/*
 * When an object tagged Player enters this trigger, the shared spawn object moves to that player's
 * position.
 */
using UnityEngine;
using System;
	
	[System.Serializable]
	public class Checkpoint : MonoBehaviour {
		public GameObject spawn;
		
		public void Start () {
			
		}
		
		public void Update () {
			
		}
		
		public void OnTriggerEnter(Collider other){
			if (other.tag == "Player")
				spawn.transform.position = other.transform.position;
		}
		
	}
