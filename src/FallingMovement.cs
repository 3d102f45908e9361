/*
 * Each frame while the player is fine, shifts the object up by the player's current fallSpeed, and
 * destroys it once it is more than 30 units above the player.
 */
using UnityEngine;

public class FallingMovement : MonoBehaviour 
{
	private float fallSpeed;
	private Transform playerTransform;
	private PlayerMovement playerMovement;
	private float destroyHeight = 30f;

	void Awake ()
	{
		playerTransform = GameObject.Find("Player").transform;
		playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	void Update ()
	{
	    // Once the player is dead or has won, the object stays frozen in place and is never
	    // destroyed.
	    if (playerMovement.status == PlayerMovement.PlayerStatus.fine)
	    {
	        fallSpeed = playerMovement.fallSpeed;
	        Vector3 newPosition = transform.position;
	        newPosition += Vector3.up*fallSpeed;
	        transform.position = newPosition;
	        
	        if (transform.position.y > playerTransform.position.y + destroyHeight)
	        {
	            Destroy(gameObject);
	        }
	    }
	}
	
}
