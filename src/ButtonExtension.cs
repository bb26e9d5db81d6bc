using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonExtension : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// isDown tracks a held press, and isEnter tracks the pointer being over the button.
    /// </summary>
    public bool isDown;
    /// <summary>
    /// isClick is only ever set here, and readers clear it once they act on it.
    /// </summary>
    public bool isClick;
    public bool isEnter;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        isClick = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
    }
}
