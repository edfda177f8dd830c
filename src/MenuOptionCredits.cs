/*
 * Hovering passes MenuIndex to the MenuManager found by name in Start, making this the highlighted
 * entry. Clicking does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOptionCredits : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    MenuManager mm;
    public int MenuIndex;

    void Start()
    {
        mm = GameObject.Find("MenuManager").GetComponent<MenuManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mm.setActive(MenuIndex);
    }
}
