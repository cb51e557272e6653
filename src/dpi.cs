using UnityEngine;
using UnityEngine.EventSystems;

public class dpi : MonoBehaviour
{
    public EventSystem dragValue;
    
    GameObject panel;
    void Start()
    {
        if (panel == null)
        {
            panel = GameObject.Find("Canvas");
        }
        if (dragValue == null)
        {
            dragValue = GetComponent<EventSystem>();
        }
        SetDragThreshold();
    }

    void SetDragThreshold()
    {
        if (panel != null && dragValue != null)
        {
            // Drag threshold is 5 pixels scaled by the canvas scale vector's length; a uniform
            // scale of 1 gives about 8 pixels.
            dragValue.pixelDragThreshold = (int)(5 * panel.GetComponent<RectTransform>().localScale.magnitude);
        }
    }

    void OnGUI()
    {
    }
}
