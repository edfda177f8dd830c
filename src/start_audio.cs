using UnityEngine;

/* Attach this to an object in the scene.
 * Set the gameObject to the source of audio
 * 
 * When the player triggers the event, the attached audio source plays
 */

public class Start_Audio : MonoBehaviour 
{
	// Start should only be called once
	private bool hasBeenTriggered;
	
	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.tag == "Player")
		{
			AudioSource source = GetComponent<AudioSource>();
			// Later entries are ignored, so the clip plays once for this object's lifetime.
			if (!hasBeenTriggered)
			{
				source.Play();
				hasBeenTriggered = true;
			}
		}
	}
}
