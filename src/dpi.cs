/*
 * Scales the EventSystem drag threshold by the size of the Canvas at start: 5 times the length of
 * the Canvas localScale vector. A scale of (1,1,1) gives (int)(5 × 1.732) = 8. Without a Canvas or
 * an EventSystem, nothing changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class dpi : MonoBehaviour
{
    public EventSystem dragValue;
    
    GameObject canvas;
    void Start()
    {
        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas");
        }
        if (dragValue == null)
        {
            dragValue = GetComponent<EventSystem>();
        }
        SetDragThreshold();
    }

    void SetDragThreshold()
    {
        if (canvas != null && dragValue != null)
        {
            dragValue.pixelDragThreshold = (int)(5 * canvas.GetComponent<RectTransform>().localScale.magnitude);
        }
    }

    void OnGUI()
    {
    }
}
