/*
 * Each frame, shows AnimateTexture row 0 with no raw horizontal input, row 1 otherwise.
 */
using UnityEngine;

public class PlayerAnimate : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		AnimateTexture player = (AnimateTexture) gameObject.GetComponent(typeof(AnimateTexture));

		if(Input.GetAxisRaw ("Horizontal") == 0)
			player.rowNumber = 0;
		else
			player.rowNumber = 1;
	}
}
