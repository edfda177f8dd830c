/*
 * Runs a keyboard- and pointer-driven main menu and pause menu. Each frame, Update turns key
 * releases into activeOption, the 1-based highlighted entry, and then recolours the option texts
 * to match. menuID records which menu takes input: 1 for the main menu, 2 for the pause overlay, 0
 * for neither. The toggle methods switch scene objects on and off, set menuID, reset the highlight
 * and call the CamMouseLook component on the player's first child to lock or release the cursor.
 * The pause state is also kept in the "Paused" PlayerPrefs key, and Escape reads that key to
 * decide whether to open or close the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    /// <summary>
    /// 1-based index of the main menu entry highlighted whenever the main menu opens. Start sets it
    /// back to 1 when it is larger than the number of entries found.
    /// </summary>
    public int defaultOption = 1;

    /// <summary>
    /// Main menu slots are meant to be filled in order. Start counts them up to the first empty
    /// one, and each counted slot needs a Text component for colorize.
    /// </summary>
    public GameObject MainMenuOptionOne;
    public GameObject MainMenuOptionTwo;
    public GameObject MainMenuOptionThree;
    public GameObject MainMenuOptionFour;
    public GameObject MainMenuOptionFive;

    /// <summary>
    /// The two pause menu entries. Their colours are written only while menuID is 2.
    /// </summary>
    public GameObject PauseMenuOptionOne;
    public GameObject PauseMenuOptionTwo;

    /// <summary>
    /// Its first child must carry a CamMouseLook component. Both toggle methods call it through the
    /// transform.
    /// </summary>
    public GameObject Player;
    public GameObject MenuCamera;
    public GameObject MenuItems;
    public GameObject Hotbar;
    public GameObject Position;
    public GameObject Paused;

    /// <summary>
    /// colorize gives SelectedColor to the highlighted entry and NonSelectedColor to every other
    /// counted entry.
    /// </summary>
    public Color SelectedColor;
    public Color NonSelectedColor;

    /// <summary>
    /// Number of main menu entries counted in Start, from 0 to 5. It caps Down navigation and picks
    /// which inner branch colorize uses.
    /// </summary>
    private int mmNumOptions;
    private int pmNumOptions;

    /// <summary>
    /// Highlighted entry in whichever menu menuID names. Keys, setActive and both toggle methods
    /// write it.
    /// </summary>
    private int activeOption;
    /// <summary>
    /// 0 means gameplay with no menu input, 1 the main menu and 2 the pause menu. Start sets 1, so
    /// input begins in the main menu.
    /// </summary>
    private int menuID;

    void Start()
    {
        // Counting stops at the first empty slot, so any slot after a gap is ignored. For example,
        // with One, Two and Four set and Three empty, mmNumOptions is 2.
        if(MainMenuOptionOne == null)
        {
            mmNumOptions = 0;
        }else if(MainMenuOptionTwo == null)
        {
            mmNumOptions = 1;
        }else if(MainMenuOptionThree == null)
        {
            mmNumOptions = 2;
        }else if(MainMenuOptionFour == null)
        {
            mmNumOptions = 3;
        }else if(MainMenuOptionFive == null)
        {
            mmNumOptions = 4;
        }

        // When all five slots are filled, none of the branches above runs and the field keeps its
        // default of 0. This check tells that case apart from an empty first slot and sets the
        // count to 5.
        if(mmNumOptions == 0 && MainMenuOptionOne != null)
        {
            mmNumOptions = 5;
        }

        // Only the upper bound is checked. With three entries and defaultOption 4, the highlight
        // starts on entry 1.
        if(defaultOption > mmNumOptions)
        {
            defaultOption = 1;
        }

        // Clears the stored flag so that the first Escape after leaving the main menu opens the
        // pause menu instead of closing it.
        PlayerPrefs.SetInt("Paused", 0);
        PlayerPrefs.Save();

        activeOption = defaultOption;
        menuID = 1;
    }

    void Update()
    {
        // Input is handled before colouring, so a key released this frame already shows in this
        // frame's colours.
        getInput();

        colorize();
    }



    void getInput()
    {
        // GetKeyUp fires once per release, so holding a key moves the highlight by one step only.
        // Both menus stop at entry 1, and during gameplay (menuID 0) nothing moves.
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
        {
            switch (menuID)
            {
                case 1:
                    if(activeOption > 1)
                    {
                        activeOption--;
                    }
                    break;
                case 2:
                    if (activeOption > 1)
                    {
                        activeOption--;
                    }
                    break;
            }
        }

        if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            switch (menuID)
            {
                case 1:
                    // With 4 entries, Down from entry 4 leaves the highlight on 4.
                    if (activeOption < mmNumOptions)
                    {
                        activeOption++;
                    }
                    break;
                case 2:
                    // The pause menu has a fixed two entries.
                    if (activeOption < 2)
                    {
                        activeOption++;
                    }
                    break;
            }
        }

        // The PlayerPrefs flag decides the direction. Escape does nothing while the main menu is
        // open.
        if (Input.GetKeyUp(KeyCode.Escape) && menuID != 1)
        {
            if (PlayerPrefs.GetInt("Paused") == 0)
            {
                togglePauseMenu(true);
            }
            else
            {
                togglePauseMenu(false);
            }
        }

        // Return acts on the entry left highlighted after the Up and Down handling above in the
        // same frame.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            switch (menuID)
            {
                // During gameplay Return does nothing.
                case 0:
                    break;
                case 1:
                    switch (activeOption)
                    {
                        case 1:
                            // After the main menu closes, the pause close also writes 0 to the
                            // Paused key, hides the overlay and locks the cursor again. Both calls
                            // leave menuID at 0.
                            toggleMainMenu(false);
                            togglePauseMenu(false);
                            break;
                        // Entries 2, 3 and 5 have no keyboard action.
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            Application.Quit();
                            break;
                        case 5:
                            break;
                    }
                    break;
                case 2:
                    switch (activeOption)
                    {
                        case 1:
                            // Resumes play by clearing the Paused key, hiding the overlay and
                            // setting menuID to 0.
                            togglePauseMenu(false);
                            break;
                        case 2:
                            // The pause close runs first, so opening the main menu leaves menuID
                            // at 1 and the main menu keeps its keyboard navigation.
                            togglePauseMenu(false);
                            toggleMainMenu(true);
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Opens (true) or closes (false) the pause overlay. Both directions reset the highlight to
    /// entry 1 and save the flag at once, so the next Escape reads the value written here. Closing
    /// always sets menuID to 0, whichever menu was active, so a caller that wants another menu
    /// afterwards must open it after this call.
    /// </summary>
    public void togglePauseMenu(bool b)
    {
        if (b == true)
        {
            activeOption = 1;
            PlayerPrefs.SetInt("Paused", 1);
            PlayerPrefs.Save();
            Paused.SetActive(true);
            Player.transform.GetChild(0).GetComponent<CamMouseLook>().lockCursor(false);
            menuID = 2;
        }
        else
        {
            activeOption = 1;
            PlayerPrefs.SetInt("Paused", 0);
            PlayerPrefs.Save();
            Paused.SetActive(false);
            Player.transform.GetChild(0).GetComponent<CamMouseLook>().lockCursor(true);
            menuID = 0;
        }
    }

    /// <summary>
    /// Opens (true) or closes (false) the main menu by swapping the menu camera and items with the
    /// player and Position objects. Both directions restore the highlight to defaultOption. Closing
    /// sets menuID to 0, calls rotatePlayer with fixed arguments and then locks the cursor. It does
    /// not change the Paused key or the pause overlay.
    /// </summary>
    public void toggleMainMenu(bool b)
    {
        if (b == true)
        {
            activeOption = defaultOption;
            MenuCamera.SetActive(true);
            MenuItems.SetActive(true);
            Player.SetActive(false);
            Position.SetActive(false);
            menuID = 1;
        }
        else
        {
            activeOption = defaultOption;
            MenuCamera.SetActive(false);
            MenuItems.SetActive(false);
            Player.SetActive(true);
            Position.SetActive(true);
            menuID = 0;
            Player.transform.GetChild(0).GetComponent<CamMouseLook>().rotatePlayer(41.83f, false);
            Player.transform.GetChild(0).GetComponent<CamMouseLook>().lockCursor(true);
        }
    }
	
	/// <summary>
	/// The option scripts call this from their pointer-enter handlers, passing their MenuIndex.
	/// There is no range check, so a value outside 1 to 5 (main menu) or 1 to 2 (pause menu)
	/// matches no case in colorize and the colours stay as they were. Keyboard navigation then
	/// continues from the stored value.
	/// </summary>
	public void setActive(int i)
	{
		activeOption = i;
	}
	
    /// <summary>
    /// Rewrites the text colours every frame for the menu named by menuID, and touches nothing when
    /// menuID is 0. In the main menu, the outer switch picks the highlighted entry and the inner
    /// switch picks how many slots exist. Because of this, only counted slots are read, and an
    /// empty later slot is never dereferenced.
    /// </summary>
    void colorize()
    {
        switch (menuID)
        {
            case 1:
                // With no entries counted there is nothing to colour.
                if(mmNumOptions != 0)
                {
                    switch (activeOption)
                    {
                        // Each inner case colours exactly the first mmNumOptions texts. For
                        // example, with mmNumOptions 4 and activeOption 2, the case 2 block below
                        // selects Two and unselects One, Three and Four.
                        case 1:
                            switch (mmNumOptions)
                            {
                                case 1:
                                    MainMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                                    break;
                                case 2:
                                    MainMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 3:
                                    MainMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 4:
                                    MainMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 5:
                                    MainMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFive.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                            }
                            break;
                        case 2:
                            switch (mmNumOptions)
                            {
                                case 1:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 2:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = SelectedColor;
                                    break;
                                case 3:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 4:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 5:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFive.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                            }
                            break;
                        // When activeOption is above the count, every counted text is unselected.
                        // For example, activeOption 3 with mmNumOptions 2 leaves both One and Two
                        // in NonSelectedColor.
                        case 3:
                            switch (mmNumOptions)
                            {
                                case 1:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 2:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 3:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = SelectedColor;
                                    break;
                                case 4:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 5:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFive.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                            }
                            break;
                        case 4:
                            switch (mmNumOptions)
                            {
                                case 1:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 2:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 3:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 4:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = SelectedColor;
                                    break;
                                case 5:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = SelectedColor;
                                    MainMenuOptionFive.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                            }
                            break;
                        // Five is highlighted only when all five slots were counted.
                        case 5:
                            switch (mmNumOptions)
                            {
                                case 1:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 2:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 3:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 4:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    break;
                                case 5:
                                    MainMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionThree.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFour.GetComponent<Text>().color = NonSelectedColor;
                                    MainMenuOptionFive.GetComponent<Text>().color = SelectedColor;
                                    break;
                            }
                            break;
                    }
                }
                break;
            // Exactly one of the two pause entries gets SelectedColor.
            case 2:
                switch (activeOption)
                {
                    case 1:
                        PauseMenuOptionOne.GetComponent<Text>().color = SelectedColor;
                        PauseMenuOptionTwo.GetComponent<Text>().color = NonSelectedColor;
                        break;
                    case 2:
                        PauseMenuOptionOne.GetComponent<Text>().color = NonSelectedColor;
                        PauseMenuOptionTwo.GetComponent<Text>().color = SelectedColor;
                        break;
                }
                break;
        }
    }
}
