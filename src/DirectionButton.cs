using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen direction button: pointer down and up set IsDown and call change; hidden, it lets go.
/// </summary>
public class DirectionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool IsDown { get; private set; }

    public System.Action change;

    public void OnPointerDown(PointerEventData eventData)
    {
        IsDown = true;
        if(change != null)
            change();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsDown = false;
        if(change != null)
            change();
    }

    void OnDisable()
    {
        OnPointerUp(null);
    }
}
