using UnityEngine;

/* Plays Boss Room Enter Audio in Trash Nem Protection Room*/
public class BossRoomEnterAudio : MonoBehaviour 
{

    // Store audio
    public GameObject Audio;
    public GameObject Audio2;
    private float AudioTime; 
    // Start should only be called once
    private bool hasBeenTriggered;
    private bool ResponsePlayed;

    void Update()
    {
        AudioSource source = Audio2.GetComponent<AudioSource>();
        // The response starts about 4 seconds after the first clip and only once.
        if (hasBeenTriggered && Time.time > AudioTime + 4f && !ResponsePlayed)
        {
            Debug.Log("Playing Response Audio...");
            source.Play();
            ResponsePlayed = true;
        }
    }
    // Play if player makes it to Doors
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            AudioSource source = Audio.GetComponent<AudioSource>();
            // Later entries are ignored, so the clip plays once for this object's lifetime.
            if (!hasBeenTriggered)
            {
                source.Play();
                AudioTime = Time.time;
                hasBeenTriggered = true;
            }
        }
    }


}
