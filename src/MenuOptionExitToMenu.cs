using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking closes the pause overlay before opening the main menu, so menuID ends at 1.
/// </summary>
public class MenuOptionExitToMenu : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    MenuManager mm;
    public int MenuIndex;

    void Start()
    {
        mm = GameObject.Find("MenuManager").GetComponent<MenuManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        mm.togglePauseMenu(false);
        mm.toggleMainMenu(true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mm.setActive(MenuIndex);
    }
}
