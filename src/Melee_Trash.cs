using UnityEngine;

public class Melee_Trash : MonoBehaviour 
{ 
	// Player object
	public HealthManager PlayerHealth;

	// Attacking conditions
	private float timer;
	private bool PlayerInRange;

	// Tweakable
	public float Damage = 1f;
	public float AttackFreq = 1.0f;

	// Intialize attacking conditions
	void Start () 
	{
		timer = 0.0f;
		PlayerInRange = false;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The timer keeps running while the player is away, so the first hit on entering can land
		// at once if AttackFreq has already passed.
		timer += Time.deltaTime;

		// Attack if player is in collision sphere and attacking frequency has been met
		if((PlayerInRange == true) && (timer >= AttackFreq))
		{
			// Resetting to zero rather than subtracting drops the overshoot, so the real gap is at
			// least AttackFreq seconds.
			timer = 0.0f;
			PlayerHealth.DecrementHealth(Damage);
			Debug.Log("[DEBUG] Player Attacked by: " + gameObject.transform.parent.name);
		}
	}

	// Set bool statements if player enters or leaves the collision sphere
	private void OnTriggerEnter (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			PlayerInRange = true;
			Debug.Log("[DEBUG] Player In Melee Range of: " + gameObject.transform.parent.name);
		}
	}

	private void OnTriggerExit (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			PlayerInRange = false;
			Debug.Log("[DEBUG] Player Left Melee Range of: " + gameObject.transform.parent.name);
		}
	}
}
