using UnityEngine;

public class ConvoRangeDetector : MonoBehaviour 
{
	// No one to talk to until the player reaches a character
	void Start () 
	{
		PlayerPrefs.SetString("PlayerTarget", "Player");
	}

	// The character is this sphere's parent, Conversation finds it by name
	private void OnTriggerEnter (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			PlayerPrefs.SetString("PlayerTarget", transform.parent.name);
		}
	}

	private void OnTriggerExit (Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			PlayerPrefs.SetString("PlayerTarget", "Player");
		}
	}
}
