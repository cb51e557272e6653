/*
 * Eases a ScrollRect's content horizontally until a chosen element sits at an offset derived from
 * its width. Awake fills the element list from the content's children when the Inspector left it
 * empty. Start reads the starting index from the "AcademyDifficulty" game variable and enables
 * movement. Update then lerps the content each frame until it is within 0.05 of the target, which
 * clears CanMove. Setting currentIndex and CanMove to true again starts a new scroll.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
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

    void Start()
    {
        // The stored value is used directly as an array index, so it must lie between 0 and the
        // element count minus one.
        currentIndex = GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Variables.GetInt("AcademyDifficulty").Value;
        CanMove = true;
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
            ScrollToElementByIndex(currentIndex);
        }
    }

    void ScrollToElementByIndex(int index)
    {
        // The target x is the element width times snapFactor minus the element's anchored x; for
        // example, width 200, snapFactor 1.5 and x 500 give 300 - 500 = -200.
        float xValue = (_arrayOfElements[index].GetComponent<RectTransform>().rect.width* snapFactor) - _arrayOfElements[index].GetComponent<RectTransform>().anchoredPosition.x;
        // Each frame covers a Time.deltaTime * 5.5 share of the remaining gap, about 9% at 60 fps,
        // so the content approaches the target without reaching it exactly.
        var x = Mathf.Lerp(m_ContentRectTransform.anchoredPosition.x, xValue, Time.deltaTime * 5.5f);
        Vector2 position = new Vector2(x, m_ContentRectTransform.anchoredPosition.y);
        m_ContentRectTransform.anchoredPosition = position;

        // The 0.05 threshold is what ends the asymptotic lerp; the content is left where the last
        // step put it.
        if (Mathf.Abs(m_ContentRectTransform.anchoredPosition.x - xValue) < 0.05f)
            CanMove = false;
    }
}
