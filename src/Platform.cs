/*
 * Drives a platform that either shuttles between its start and a point amountToMove along y or x,
 * or, once setPlayerContact is called, drops to fallFloor after fallTime seconds and deactivates.
 * Moving wins over falling. Fall progress is checked against the player life count held by
 * ManagePlayer on the GameController-tagged object; a lost life sends the platform back through
 * returnToStart.
 */
using UnityEngine;

public class Platform : MonoBehaviour 
{
	public bool moves;
	public bool falls;
	public float fallTime = 10;
	public float fallFloor = -20;
	public bool vert;
	public float amountToMove;
	public float speed;
	GameObject gameController;
	private Vector3 startPos;
	private Vector3 endPos;
	private bool playerContact;
	private float playerContactTime;
	private int playerLifesAtContact;
	private bool fallen = false;
	private bool reached;
	
	void Start() 
	{
		gameController = GameObject.FindGameObjectWithTag("GameController");
		
		if(moves == true)
			falls = false;
		
		startPos = rigidbody.position;

		if (vert == true)
			endPos = new Vector3(0, amountToMove, 0) + startPos;
		else
			endPos = new Vector3(amountToMove, 0, 0) + startPos;
	}
	
	void FixedUpdate() 
	{
		if (moves == true)
		{
			// Direction flips only on an exact endpoint match, which MoveTowards reaches; e.g.
			// speed 2 at a 0.02 step moves 0.04 per step.
			if (rigidbody.position == startPos)
				reached = false;
			else if (rigidbody.position == endPos)
				reached = true;
			
			if (reached)
				rigidbody.MovePosition(Vector3.MoveTowards(rigidbody.position, startPos, Time.deltaTime*speed));
			else
				rigidbody.MovePosition(Vector3.MoveTowards(rigidbody.position, endPos, Time.deltaTime*speed));
		}
		
		if (falls == true && playerContact == true)
		{
			// Fewer lives than at contact means the player died, so the platform resets instead of
			// falling.
			if(((ManagePlayer)gameController.GetComponent(typeof(ManagePlayer))).playerLifes == playerLifesAtContact)
			{
				
				if((Time.time - playerContactTime) > fallTime)
					rigidbody.MovePosition(Vector3.MoveTowards(rigidbody.position, new Vector3(startPos.x, fallFloor, startPos.z), Time.deltaTime*50));

				// The drop target is fallFloor in world y, and MoveTowards lands exactly on it.
				if(rigidbody.position.y <= fallFloor)
					gameObject.SetActive(false);
					
			}
			else
			{
				returnToStart ();
			}
		}
	}

	public void returnToStart()
	{
		if (falls == true)
		{
			if (gameObject.CompareTag("Player" + (((ManagePlayer)gameController.GetComponent(typeof(ManagePlayer))).getActivePlayer() + 1)) && ((ManagePlayer)gameController.GetComponent(typeof(ManagePlayer))).playerLifes < playerLifesAtContact)
				gameObject.SetActive(true);
			else if (gameObject.CompareTag("Player" + (((ManagePlayer)gameController.GetComponent(typeof(ManagePlayer))).getActivePlayer() + 1)) && !fallen)
				gameObject.SetActive(true);
			
			playerContact = false;
			rigidbody.MovePosition(startPos);
		}
	}

	public void setPlayerContact()
	{
		// Only the first contact stamps the time and life count; later calls are ignored until
		// returnToStart clears playerContact.
		if(playerContact == false)
		{
			playerLifesAtContact = ((ManagePlayer)gameController.GetComponent(typeof(ManagePlayer))).playerLifes;
			playerContactTime = Time.time;
			playerContact = true;
			fallen = true;
		}
	}
}
