/*
 * Manages a room of twelve enemies. The first player entry into this trigger activates DoorTrash,
 * and Update checks every frame whether all listed enemies are gone. Once they are, it plays two
 * clips, records the time, hides both doors, and plays a third clip four seconds later. runbefore,
 * runbefore2 and ResponsePlayed each limit one of these steps to a single run.
 */
using UnityEngine;

public class DoorManager_Trash : MonoBehaviour
{
    public GameObject DoorTrash;
    public GameObject DoorBoss;
    bool runbefore;
    public GameObject Trash01;
    public GameObject Trash02;
    public GameObject Trash03;
    public GameObject Trash04;
    public GameObject Trash05;
    public GameObject Trash06;
    public GameObject Trash07;
    public GameObject Trash08;
    public GameObject Trash09;
    public GameObject Trash10;
    public GameObject Trash11;
    public GameObject Trash12;
    public GameObject Audio;
    public GameObject Audio2;
    public GameObject Audio3;
    public float AudioTime;
    public bool AudioPlayed;
    public bool ResponsePlayed;
    bool runbefore2;
    private GameObject[] tarray;

    void Start()
    {
        runbefore = false;
        runbefore2 = false;
        // Collects the twelve fields into an array so Update can loop over them.
        tarray = new GameObject[12];
        tarray[0] = Trash01;
        tarray[1] = Trash02;
        tarray[2] = Trash03;
        tarray[3] = Trash04;
        tarray[4] = Trash05;
        tarray[5] = Trash06;
        tarray[6] = Trash07;
        tarray[7] = Trash08;
        tarray[8] = Trash09;
        tarray[9] = Trash10;
        tarray[10] = Trash11;
        tarray[11] = Trash12;


    }
    void Update()
    {
        AudioSource source = Audio.GetComponent<AudioSource>();
        AudioSource source2 = Audio2.GetComponent<AudioSource>();
        AudioSource source3 = Audio3.GetComponent<AudioSource>();
        bool foundEnemy = true; // stays true when no enemies are left
        
        for (int x = 0; x < tarray.Length; x++)
        {
            
            // Unity's equality makes a destroyed object compare equal to null, so any surviving
            // enemy ends the scan early; unassigned slots count as gone.
            if (tarray[x] != null)
            {
                
                foundEnemy = false;
                break;
            }
        }
        if (foundEnemy && runbefore2 == false)
        {
            runbefore2 = true;
            source2.Play();
            Debug.Log("Playing BossUnlocked Audio...");
            source.Play();
            AudioTime = Time.time;
            AudioPlayed = true;
            DoorTrash.SetActive(false);
            DoorBoss.SetActive(false);
        }
        // Waits until more than four seconds after the unlock clip started, so an unlock at 30 s
        // plays the response just after 34 s.
        if (AudioPlayed && Time.time > AudioTime + 4f && !ResponsePlayed)
        {
            Debug.Log("Playing Response Audio...");
            source3.Play();
            ResponsePlayed = true;
        }
    }
    // Play if player makes it to TrashDoors
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && runbefore == false)
        {
            DoorTrash.SetActive(true);
            runbefore = true;
        }
    }
}
