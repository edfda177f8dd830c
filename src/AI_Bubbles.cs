using UnityEngine;

public class AI_Bubbles : MonoBehaviour 
{
	public GameObject Player;
	public float moveSpeed = 1f;
	private HealthManager hm;

	// Use this for initialization
	void Start () 
	{
		hm = gameObject.GetComponent<HealthManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{	 
		if(hm.AreDead())
		{
			Debug.Log("[DEBUG] " + gameObject.name + " is dead!");
			// Destroying the object removes it from the arrays DoorManager_Trash scans, which
			// counts it as cleared.
			Destroy(gameObject);
		}
	}

	public void MoveTowardsPlayer()
	{ 
		// Ignore y difference
		Vector3 lookAtPlayer = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z);
		// The target's height is replaced with this object's own, so the turn stays in the
		// horizontal plane and forward motion never climbs or sinks.
		transform.LookAt(lookAtPlayer);

		// Move forward
		transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
}
