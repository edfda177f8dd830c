/*
 * Hovering highlights this entry through the MenuManager found by name in Start. Clicking closes
 * the pause overlay, writes 0 to the Paused key and sets menuID to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOptionResume : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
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
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mm.setActive(MenuIndex);
    }
}
