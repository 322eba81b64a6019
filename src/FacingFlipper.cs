using UnityEngine;

public class FacingFlipper : MonoBehaviour 
{
	float X;	
	
	void Start ()
	{
		// The starting scale is kept so flipping swaps its sign without compounding.
		X = transform.localScale.x;
	}
	
	void Update () 
	{
		float h = Input.GetAxis("Horizontal");
		// A value between -1 and 1 is stored with the direction
		
		// Flip the player x axis when the direction is negative or positive
		if (h < 0)
		{
			Vector3 scale = transform.localScale;
			scale.x = X;
			transform.localScale = scale;
		}
		else if (h > 0)
		{
			Vector3 scale = transform.localScale;
			scale.x = -X;
			transform.localScale = scale;
		}
	}
}
