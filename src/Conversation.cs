/*
 * Drives dialogue for three named NPCs, each with its own progress counter and checkpoint index.
 * Every frame Update first runs getInput, which on an E release advances progress for the NPC
 * currently held and then switches to the object named by the "PlayerTarget" PlayerPrefs string.
 * updateConvo then picks the line to show from the held NPC's name, checkpoint and progress.
 * incrementProgress maps progress to a checkpoint by looking the new value up in that NPC's
 * checkpoint list, so the checkpoint only moves when progress lands on a listed value. Any other
 * held object hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Conversation : MonoBehaviour
{
    private bool NewConvo;
    /// <summary>
    /// Number of advances spent on each NPC; it selects the line within the current checkpoint and
    /// starts at 0.
    /// </summary>
    private int PV_Progress;
    private int A03_Progress;
    private int Alien_Progress;
    /// <summary>
    /// Progress is only incremented while it is at or below this value.
    /// </summary>
    private int PV_Progress_Max = 5;
    private int A03_Progress_Max = 5;
    private int Alien_Progress_Max = 5;
    /// <summary>
    /// Index into the matching checkpoint list, naming the dialogue block (0, 1 or 2) that
    /// updateConvo reads.
    /// </summary>
    private int PV_Checkpoint = 0;
    private int A03_Checkpoint = 0;
    private int Alien_Checkpoint = 0;
    /// <summary>
    /// Progress values at which a new block begins; Start fills each list with 0, 2 and 4.
    /// </summary>
    private List<int> PV_Checkpoint_List = new List<int>();
    private List<int> A03_Checkpoint_List = new List<int>();
    private List<int> Alien_Checkpoint_List;
    /// <summary>
    /// The NPC whose dialogue is shown and advanced; only its name is used to pick a branch in
    /// updateConvo and incrementProgress.
    /// </summary>
    private GameObject ConvoNPC;
    /// <summary>
    /// Object whose Text component receives the current line.
    /// </summary>
    public GameObject ConvoTextObject;
    /// <summary>
    /// Shown while one of the three NPCs is held, hidden otherwise.
    /// </summary>
    public GameObject ConvoPanel;

    void Start()
    {
        PV_Progress = 0;
        A03_Progress = 0;
        Alien_Progress = 0;

        //each index indicates where in checkpoint sequence dialogue is
        //stored as value in each index
        PV_Checkpoint = 0;
        A03_Checkpoint = 0;
        Alien_Checkpoint = 0;

        // With 0, 2 and 4, progress 0 and 1 fall in block 0, 2 and 3 in block 1, and 4 and 5 in
        // block 2.
        PV_Checkpoint_List = new List<int>();
        PV_Checkpoint_List.Add(0);
        PV_Checkpoint_List.Add(2);
        PV_Checkpoint_List.Add(4);

        A03_Checkpoint_List = new List<int>();
        A03_Checkpoint_List.Add(0);
        A03_Checkpoint_List.Add(2);
        A03_Checkpoint_List.Add(4);

        Alien_Checkpoint_List = new List<int>();
        Alien_Checkpoint_List.Add(0);
        Alien_Checkpoint_List.Add(2);
        Alien_Checkpoint_List.Add(4);

        // Gives ConvoNPC a value before any target is chosen, so the name lookups in updateConvo
        // have an object to read; a name other than the three NPCs hides the panel.
        ConvoNPC = gameObject; //default conversation must be assigned initially
        ConvoPanel.SetActive(false);

    }

    /// <summary>
    /// Input is read before drawing, so a press is reflected in the text in the same frame.
    /// </summary>
    void Update()
    {
        getInput();
        updateConvo();
    }

    /*
     * getInput
     * checks if player is pressing 'e'
     * switches to the NPC player is currently targeting
     */
    void getInput()
    {
        // GetKeyUp fires once on release, not on every frame the key is held.
        if (Input.GetKeyUp(KeyCode.E))
        {
            // When the stored target is "Player", no progress is added; the name comparison below
            // still runs.
            if (PlayerPrefs.GetString("PlayerTarget") != "Player")
            {
                // This advances the NPC held before this press, because the switch to a newly
                // targeted NPC happens after it.
                incrementProgress();
            }
            if (PlayerPrefs.GetString("PlayerTarget") != ConvoNPC.name)
            {
                // Find looks the target up by name; if several objects share that name, it returns
                // one of them.
                ConvoNPC = GameObject.Find(PlayerPrefs.GetString("PlayerTarget"));
            }
        }
    }

    void updateConvo()
    {
        // Runs every frame; the outer switch picks the NPC, the middle one its checkpoint and the
        // inner one its progress.
        switch (ConvoNPC.name)
        {
            case "Professor_Vilostrovsac":
                ConvoPanel.SetActive(true);
                // Text is written only when progress fits the current block; for example progress
                // 2 in block 1 shows "1.2", while a pair with no case leaves the previous text in
                // place.
                switch (PV_Checkpoint)
                {
                    case 0:
                        switch (PV_Progress)
                        {
                            case 0:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: Where did my lab go...?";
                                break;
                            case 1:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: Like my gun? Back off or I'll shoot you with it.";
                                break;
                        }
                        break;
                    case 1:
                        switch (PV_Progress)
                        {
                            case 2:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: 1.2";
                                break;
                            case 3:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: 1.3";
                                break;
                        }
                        break;
                    case 2:
                        switch (PV_Progress)
                        {
                            case 4:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: 2.4";
                                break;
                            case 5:
                                ConvoTextObject.GetComponent<Text>().text = "Professor Vilostrovsac: 2.5";
                                break;
                        }
                        break;

                }
                break;
            case "A03":
                ConvoPanel.SetActive(true);
                switch (A03_Checkpoint)
                {
                    case 0:
                        switch (A03_Progress)
                        {
                            case 0:
                                ConvoTextObject.GetComponent<Text>().text = "A03: 'sup bruh?";
                                break;
                            case 1:
                                ConvoTextObject.GetComponent<Text>().text = "A03: Back off or I'll cut you...";
                                break;
                        }
                        break;
                    case 1:
                        switch (A03_Progress)
                        {
                            case 2:
                                ConvoTextObject.GetComponent<Text>().text = "A03: 1.2";
                                break;
                            case 3:
                                ConvoTextObject.GetComponent<Text>().text = "A03: 1.3";
                                break;
                        }
                        break;
                    case 2:
                        switch (A03_Progress)
                        {
                            case 4:
                                ConvoTextObject.GetComponent<Text>().text = "A03: 2.4";
                                break;
                            case 5:
                                ConvoTextObject.GetComponent<Text>().text = "A03: 2.5";
                                break;
                        }
                        break;

                }
                break;

            case "Alien":
                ConvoPanel.SetActive(true);
                switch (Alien_Checkpoint)
                {
                    case 0:
                        switch (Alien_Progress)
                        {
                            case 0:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 01001000 01100101 01101100 01101100 01101111 00100000 01010111 01101111 01110010 01101100 01100100 00100001";
                                break;
                            case 1:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 01001001 00100000 01101101 01100101 01100001 01101110 00100000 01110000 01100101 01100001 01100011 01100101";
                                break;
                        }

                        break;
                    case 1:
                        switch (Alien_Progress)
                        {
                            case 2:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 1.2";
                                break;
                            case 3:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 1.3";
                                break;
                        }
                        break;
                    case 2:
                        switch (Alien_Progress)
                        {
                            case 4:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 2.4";
                                break;
                            case 5:
                                ConvoTextObject.GetComponent<Text>().text = "Alien: 2.5";
                                break;
                        }
                        break;
                }
                break;
            // Any held object whose name is not one of the three hides the panel.
            default:
                ConvoPanel.SetActive(false);
                break;

        }

    }

    /// <summary>
    /// Lets other scripts read which NPC is currently held.
    /// </summary>
    public GameObject getConvoTargetNPC()
    {
        return ConvoNPC;
    }

    /// <summary>
    /// Public, so other scripts can advance the held NPC as an E press would; names other than the
    /// three NPCs change nothing.
    /// </summary>
    public void incrementProgress()
    {
        switch (ConvoNPC.name)
        {
            case "Professor_Vilostrovsac":
                if (PV_Progress <= PV_Progress_Max)
                {
                    PV_Progress++;
                    // Scans the list for the new progress value: going from 1 to 2 matches index
                    // 1, so the checkpoint becomes 1, while going from 2 to 3 finds no match and
                    // keeps it.
                    for (int i = 0; i < PV_Checkpoint_List.Count; i++)
                    {
                        if (PV_Checkpoint_List[i] == PV_Progress)
                        {
                            PV_Checkpoint = i;
                        }
                    }
                }
                break;
            case "A03":
                if (A03_Progress <= A03_Progress_Max)
                {
                    A03_Progress++;
                    for (int i = 0; i < A03_Checkpoint_List.Count; i++)
                    {
                        if (A03_Checkpoint_List[i] == A03_Progress)
                        {
                            A03_Checkpoint = i;
                        }
                    }
                }
                break;
            case "Alien":
                if (Alien_Progress <= Alien_Progress_Max)
                {
                    Alien_Progress++;
                    for (int i = 0; i < Alien_Checkpoint_List.Count; i++)
                    {
                        if (Alien_Checkpoint_List[i] == Alien_Progress)
                        {
                            Alien_Checkpoint = i;
                        }
                    }
                }
                break;
        }


    }
}
