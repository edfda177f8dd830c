using UnityEngine;

public class BubblesPlayerRangeDetector : MonoBehaviour 
{
	// Player object
	public GameObject Player;

	// When sphere is triggered calls MoveTowardsPlayer
	private void OnTriggerStay (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			// This needs an AI_Bubbles on the parent, which moves one step for every physics step
			// the player stays in the sphere.
			transform.parent.GetComponent<AI_Bubbles>().MoveTowardsPlayer();
		}
	}
}
