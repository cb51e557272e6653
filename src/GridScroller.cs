using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using GameFramework.GameStructure;

/// <summary>
/// Scrolls the content panel toward the element at currentIndex while CanMove is set, and keeps the
/// pagination toggles in step with manual drags.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class GridScroller : MonoBehaviour
{
    [Tooltip("Scrollable area (content of desired ScrollRect)")]
    public RectTransform _scrollingPanel;
    [Tooltip("Elements to populate inside the scroller")]
    public GameObject[] _arrayOfElements;
    [Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
    public GameObject Pagination;

    int elementLength;
    public static GridScroller instance;
    public float snapFactor;
    public int rowCount = 2;

    private int _currentIndex;
    public int currentIndex { get { return _currentIndex; }  set { _currentIndex = value; } }

    private bool canMove = false;
    public bool CanMove { get { return canMove; } set { canMove = value; } }

    ScrollRect scrollRect;

    /// <summary>
    /// Returns the index of the first level in the academy world whose Difficulty equals the given
    /// value, or 0 when none matches, so "not found" and "first level" look the same.
    /// </summary>
    public int GetLevelIndex(int difficulty) {
        Debug.Log ("Levels "+GameManager.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items.Length);
        for (int i=0; i<GameManager.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items.Length; i++) {
            AcademyLevel lvl = (AcademyLevel) GameManager.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items[i];
            if ((int)lvl.Difficulty == difficulty) {
                return i;
            }
        }

        return 0;
    }

    void Awake()
    {
        // Make an instance of "GridScroller" so it can be accessed from other scripts for scroll to index functionality. (Make sure to have one ScrollRect at a time)
        if (instance == null)
            instance = this;

        // Initial Scrollable panel verification (Content of ScrollRect Component)
        ScrollRect scroller = this.GetComponent<ScrollRect>();
        if (!_scrollingPanel)
            _scrollingPanel = scroller.content;

        // Get all elements to populate if none are assigned in the Editor. 
        // (Done at Awake so it can have _arrayOfElements inside Update())
        if (_arrayOfElements == null || _arrayOfElements.Length == 0)
        {
            // Falls back to the content's children in hierarchy order when nothing was assigned in
            // the Editor.
            int total = scroller.content.childCount;
            if (total > 0)
            {
                _arrayOfElements = new GameObject[total];
                for (int i = 0; i < total; i++)
                {
                    _arrayOfElements[i] = scroller.content.GetChild(i).gameObject;
                }
            }
        }
    }
    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();

        if (_arrayOfElements.Length < 1)
        {
            // Get all elements to populate if none are assigned in the Editor. 
            if (_arrayOfElements == null || _arrayOfElements.Length == 0)
            {
                int total = scrollRect.content.childCount;
                if (total > 0)
                {
                    _arrayOfElements = new GameObject[total];
                    for (int i = 0; i < total; i++)
                    {
                        _arrayOfElements[i] = scrollRect.content.GetChild(i).gameObject;
                    }
                }
            }

            // Temp added because Pool Error
            if (GetComponent<UI_ScrollRectOcclusion>())
                GetComponent<UI_ScrollRectOcclusion>().Init();
        }

        // Start assumes _arrayOfElements is non-null here; Awake only fills it when content has
        // children.
        elementLength = _arrayOfElements.Length;
        Debug.Log("World Selected" + GameManager.Instance.Worlds.Selected.Name);
        if (RALVENIXGameConstants.gameMode == GameMode.Academy) {
            // The stored value is one-based, so subtracting 1 gives the element index; a stored 0
            // would give -1 and the Update lookup would fail.
            currentIndex = LevelDataManager.instance.GetLastUnlockedLevelRelativeForDifficulty(RALVENIXGameConstants.difficultyPlayed) - 1;
            // Passing the difficulty as the screen number both starts the snap and highlights that
            // difficulty's page toggle.
            OnCurrentScreenChange ((int)RALVENIXGameConstants.difficultyPlayed);
        } else if (RALVENIXGameConstants.gameMode == GameMode.Extreme) {
            currentIndex = LevelDataManager.instance.GetLastUnlockedLevelRelative(RALVENIXGameConstants.gameMode) - 1;
            CanMove = true;
        }
    }
    void Update()
    {
        if (_arrayOfElements.Length < 1)
            return;

        // While snapping, drag velocity is ignored, so page markers only follow the finger once
        // the snap has finished.
        if(CanMove) {
            ScrollToElementByIndex (currentIndex);
        } else if (scrollRect.velocity.magnitude >= 1) {
            OnScrolling();
        }
    }

    void ScrollingElements(float position)
    {
        if (Mathf.Abs(_scrollingPanel.anchoredPosition.x - position) < _arrayOfElements[0].GetComponent<RectTransform>().rect.width / 3f)
        {
        }

        // Lerp with a per-frame factor eases the panel toward the target; at 60 fps each frame
        // covers about 9% of the remaining distance.
        float newX = Mathf.Lerp(_scrollingPanel.anchoredPosition.x, position, Time.deltaTime * 5.5f);
        Vector2 newPosition = new Vector2(newX, _scrollingPanel.anchoredPosition.y);
        _scrollingPanel.anchoredPosition = newPosition;
    }

 
    void ScrollToElementByIndex(int index)
    {
        // Target offset puts the element's left edge at snapFactor widths into the view; e.g.
        // width 200, snapFactor 0.5 and anchored x 600 give -500.
        float desiredX = _arrayOfElements[index].GetComponent<RectTransform>().rect.width * snapFactor - _arrayOfElements[index].GetComponent<RectTransform>().anchoredPosition.x ;

        float newX = Mathf.Lerp(_scrollingPanel.anchoredPosition.x, desiredX, Time.deltaTime * 5.5f);
        Vector2 newPosition = new Vector2(newX , _scrollingPanel.anchoredPosition.y);
        _scrollingPanel.anchoredPosition = newPosition;

        // The 0.05 tolerance ends the snap, since the exponential approach never lands exactly on
        // the target.
        if (Mathf.Abs(_scrollingPanel.anchoredPosition.x - desiredX) < 0.05f)
        {
            CanMove = false;
        }
    }

 
    public void OnScrolling()
    {
        ChangeBulletsInfo(GetScreenNumber(_scrollingPanel.anchoredPosition.x));
    }

    public void OnCurrentScreenChange(int currentScreen)
    {
        CanMove = true;
        ChangeBulletsInfo(currentScreen);
    }
 
    void ChangeBulletsInfo(int targetScreen)
    {
        if (Pagination) 
        {
            for (int i = 0; i < Pagination.transform.childCount; i++)
            {
                // Exactly one toggle is on, the one whose child index equals targetScreen; an
                // out-of-range value turns all of them off.
                Pagination.transform.GetChild(i).GetComponent<Toggle>().isOn = targetScreen == i ? true : false;
            }
        }
    }
 

    /// <summary>
    /// The panel position is not used; the page comes from the first active element, read from
    /// the academy world's levels offset by 4.
    /// </summary>
    int GetScreenNumber(float panelposition)
    {
        for (int i = 0; i < _arrayOfElements.Length; i++)
        {
            if (_arrayOfElements[i].activeInHierarchy) {
                // Requires the academy world to hold at least i+5 levels and each to be an
                // AcademyLevel, or the index or cast throws.
                AcademyLevel lvl = (AcademyLevel) GameManager.Instance.Worlds.Items[(int)GameMode.Academy].Levels.Items[i+4];
                return (int)lvl.Difficulty;
            }
        }
        return 0;
    }
}
