/*
 * While the player stays inside this trigger, it tells the parent's AI_Remy to move toward them.
 */
using UnityEngine;

public class PlayerRangeDetector : MonoBehaviour 
{
	public GameObject Player;

	private void OnTriggerStay (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			transform.parent.GetComponent<AI_Remy>().MoveTowardsPlayer();
		}
	}
}
