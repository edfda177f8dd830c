/*
 * Hovering passes MenuIndex to the MenuManager found by name in Start so that this entry becomes
 * highlighted. Clicking has no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuOptionSettings : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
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
