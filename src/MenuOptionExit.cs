/*
 * Hovering passes MenuIndex to the MenuManager found by name in Start to highlight this entry.
 * Clicking quits through Application.Quit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOptionExit : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    MenuManager mm;
    public int MenuIndex;

    void Start()
    {
        mm = GameObject.Find("MenuManager").GetComponent<MenuManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.Quit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mm.setActive(MenuIndex);
    }
}
