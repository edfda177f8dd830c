/*
 * Hovering highlights this entry through the MenuManager found by name in Start. Clicking closes
 * the main menu, without the pause close that the Return key also performs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOptionPlay : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    MenuManager mm;
    public int MenuIndex;

    void Start()
    {
        mm = GameObject.Find("MenuManager").GetComponent<MenuManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        mm.toggleMainMenu(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mm.setActive(MenuIndex);
    }
}
