/*
 * Eases a ScrollRect's content along one axis, chosen by isHorizontal, until the element at
 * currentIndex sits at an offset derived from its size. The element list comes from the Inspector
 * or, when empty, from the content's children in Awake or in a later GetElements call. Nothing
 * here starts movement: a caller sets currentIndex and CanMove to true, and Update lerps each
 * frame until the gap is under 0.05, which clears CanMove.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectSnapElement : MonoBehaviour
{
    ScrollRect m_ScrollRect;
    RectTransform m_RectTransform;

    RectTransform m_ContentRectTransform;

    RectTransform m_SelectedRectTransform;

    // Returns whichever object is selected, if any.
    public GameObject selected;

    [Tooltip("Elements to populate inside the scroller")]
    public GameObject[] _arrayOfElements;

    bool canMove;
    public bool CanMove
    {
        get { return canMove; }
        set { canMove = value; }
    }

    private int _currentIndex;
    public int currentIndex
    {
        get { return _currentIndex; }
        set { _currentIndex = value; }
    }
    public bool isHorizontal;
    public float scrollSpeed = 10f;
    public float snapFactor = 1.5f;

    void Awake()
    {
        // refs
        m_ScrollRect = GetComponent<ScrollRect>();
        m_RectTransform = GetComponent<RectTransform>();
        m_ContentRectTransform = m_ScrollRect.content;

        // add elements
        if (_arrayOfElements == null || _arrayOfElements.Length == 0)
        {
            var childCount = m_ScrollRect.content.childCount;

            if (childCount > 0)
            {
                _arrayOfElements = new GameObject[childCount];
                for (int i = 0; i < childCount; i++)
                {
                    _arrayOfElements[i] = m_ScrollRect.content.GetChild(i).gameObject;
                }
            }
        }
    }

    // Gets updated elements on the fly
    public void GetElements()
    {
        // This refills only while the list is still null or empty, so children added after an
        // earlier fill are not picked up.
        if (_arrayOfElements == null || _arrayOfElements.Length == 0)
        {
            var childCount = m_ScrollRect.content.childCount;

            if (childCount > 0)
            {
                _arrayOfElements = new GameObject[childCount];
                for (int i = 0; i < childCount; i++)
                {
                    _arrayOfElements[i] = m_ScrollRect.content.GetChild(i).gameObject;
                }
            }
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (_arrayOfElements.Length < 1)
        {
            return;
        }

        if (CanMove)
        {
            // currentIndex must be a valid index into _arrayOfElements, since it is used without a
            // range check.
            ScrollToElementByIndex(currentIndex);
        }
    }

    void ScrollToElementByIndex(int index)
    {
        if (isHorizontal)
        {
            // The horizontal target is the width times snapFactor minus the anchored x; for
            // example, width 300, snapFactor 1.5 and x 450 give 0.
            float xValue = (_arrayOfElements[index].GetComponent<RectTransform>().rect.width * snapFactor) - _arrayOfElements[index].GetComponent<RectTransform>().anchoredPosition.x;
            var x = Mathf.Lerp(m_ContentRectTransform.anchoredPosition.x, xValue, Time.deltaTime * 5.5f);
            Vector2 position = new Vector2(x, m_ContentRectTransform.anchoredPosition.y);
            m_ContentRectTransform.anchoredPosition = position;

            // Once the gap is under 0.05, updates stop and the final position is not snapped onto
            // the target.
            if (Mathf.Abs(m_ContentRectTransform.anchoredPosition.x - xValue) < 0.05f)
                CanMove = false;
        }
        else
        {
            // The vertical target uses height and anchored y the same way; for example, height
            // 100, snapFactor 1.5 and y -250 give 150 + 250 = 400.
            float yValue = (_arrayOfElements[index].GetComponent<RectTransform>().rect.height * snapFactor) - _arrayOfElements[index].GetComponent<RectTransform>().anchoredPosition.y;

            // Each frame covers a Time.deltaTime * 5.5 share of the remaining gap, so the approach
            // is asymptotic and relies on the 0.05 threshold below to stop.
            var y = Mathf.Lerp(m_ContentRectTransform.anchoredPosition.y, yValue, Time.deltaTime * 5.5f);
            Vector2 position = new Vector2(m_ContentRectTransform.anchoredPosition.x, y);
            m_ContentRectTransform.anchoredPosition = position;
            if (Mathf.Abs(m_ContentRectTransform.anchoredPosition.y - yValue) < 0.05f)
                CanMove = false;
        }

    }
}
