/*
 * Turns pointer input on a UI element into three UnityEvents. Holding for holdTime seconds fires
 * onLongPress, releasing fires onLongPressUp, and leaving the element fires onLongPressCancel.
 * Both release and exit cancel a pending long press.
 */
using Fish;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float holdTime = 0.6f;
    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onLongPressCancel = new UnityEvent();
    public UnityEvent onLongPressUp = new UnityEvent();
    public void OnPointerDown(PointerEventData eventData)
    {
        // Invoke finds the method by its name string, so renaming OnLongPress stops the timer from
        // firing.
        Invoke("OnLongPress", holdTime);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CancelInvoke("OnLongPress");
        // Fires on every release, whether or not the long press already fired.
        OnLongPressUp();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CancelInvoke("OnLongPress");
        OnLongPressCancel();
    }

    void OnLongPress()
    {
        onLongPress.Invoke();
    }

    void OnLongPressCancel()
    {
        onLongPressCancel.Invoke();
    }

    void OnLongPressUp()
    {
        onLongPressUp.Invoke();
    }
}
