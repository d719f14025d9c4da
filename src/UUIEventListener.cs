/*
 * Raises onDown with its GameObject when a pointer goes down on it; Get finds or adds it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UUIEventListener : MonoBehaviour, IPointerDownHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onDown;

    public static UUIEventListener Get(GameObject go)
    {
        UUIEventListener listener = go.GetComponent<UUIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UUIEventListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
}
