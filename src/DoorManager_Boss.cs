/*
 * The first time the player enters this trigger, it closes the boss room by activating BossDoor,
 * moves the linked CombatManager into its first stage and switches the music; runbefore keeps this
 * to a single run.
 */
using UnityEngine;

public class DoorManager_Boss : MonoBehaviour {
    public GameObject BossDoor;

    bool runbefore;
    public CombatManager BossCM;
	private AudioSource audioSource;

	private MusicManager mm;

	void Start()
	{
        runbefore = false;
		audioSource = GetComponent<AudioSource>();
		mm = GameObject.Find("MusicManager").GetComponent<MusicManager>();
	}
    // When player enters activate door and start combat
    void OnTriggerEnter (Collider other)
	{
        // Activate door
        if (other.gameObject.tag == "Player" && runbefore == false)
        {
            BossDoor.SetActive(true);
            runbefore = true;
            BossCM.StartCombat();
			mm.PlaySong("Bioshock");
		}
	}
}
