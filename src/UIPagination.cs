/*
 * Pages a fixed set of level slots through the levels known to LevelManager. Start works out the
 * page count, lays out and highlights the page icons, sets the arrow buttons' states and fills
 * each slot with its level number and state. MoveIndexLeft and MoveIndexRight change the page and
 * call UpdatePagination, which refreshes the arrows, icons and slots; being private, they can be
 * reached by name, such as through UIButton's SendMessage.
 */
using UnityEngine;

public class UIPagination : MonoBehaviour 
{
	/// <summary>
	/// Zero-based current page; the inspector value is the page shown first.
	/// </summary>
	public int pageIndex;
    public int levelsPerPageCount = 10;
    public int pagesCount = 4;
    public Transform[] pagesIcon;
    public UILevel[] levels;
    public Sprite pageEnabled;
    public Sprite pageDisabled;
    public UIButton buttonLeft;
    public UIButton buttonRight;

    void Start()
    {
        // Rounded up: 35 levels at 10 per page gives 4 pages, the last one partial. No levels at
        // all is raised to one page.
        pagesCount = (LevelManager.levelManager.levelNumber + levelsPerPageCount - 1) / levelsPerPageCount;

        if (pagesCount == 0)
        {
            pagesCount++;
        }

        // The icon shift grows as the page count falls: 0.25 times (5 minus pagesCount), so 4
        // pages move each icon 0.25 units right and 1 page moves it 1.0. It is applied only in
        // Start, so page changes do not add it again.
        float pX = 0.5f * (5 - pagesCount);
        pX = pX / 2;

        for (int i = 0; i < pagesIcon.Length; i++)
        {
            pagesIcon[i].transform.localPosition = new Vector3(pagesIcon[i].transform.localPosition.x + pX, pagesIcon[i].transform.localPosition.y, pagesIcon[i].transform.localPosition.z);  

            // Icons past the page count are hidden.
            if (i >= pagesCount)
            {
                pagesIcon[i].gameObject.SetActive(false);
            }
            else
            {
                pagesIcon[i].gameObject.SetActive(true);
            }

            if (i == pageIndex)
            {
                pagesIcon[i].GetComponent<SpriteRenderer>().sprite = pageEnabled;
            }
            else
            {
                pagesIcon[i].GetComponent<SpriteRenderer>().sprite = pageDisabled;
            }
        }

        // The left arrow is off on the first page and the right arrow on the last; with one page
        // both are off.
        if (pageIndex < 1)
        {
            buttonLeft._ButtonState = ButtonState.Disable;
        }
        else
        {
            buttonLeft._ButtonState = ButtonState.Active;
        }

        if (pageIndex >= pagesCount - 1)
        {
            buttonRight._ButtonState = ButtonState.Disable;
        }
        else
        {
            buttonRight._ButtonState = ButtonState.Active;
        }

        for (int i = 0; i < levels.Length; i++)
        {
            // Level numbers start at 1, levelsPerPageCount to a page. At 10 a page, page 2, slot 0
            // is level 21.
            levels[i].SetLevel(pageIndex * levelsPerPageCount + (i + 1), LevelManager.levelManager.GetLevelState(pageIndex * levelsPerPageCount + (i + 1)));
        }
    }

    void MoveIndexLeft()
    {
        if (pageIndex >= 1)
        {
            pageIndex--;
        }
        UpdatePagination();
    }

    void MoveIndexRight()
    {
        if (pageIndex < pagesCount)
        {
            pageIndex++;
        }
        UpdatePagination();
    }

    /// <summary>
    /// Repeats Start's arrow and icon updates without moving the icons, then renumbers the slots by
    /// setting Level and calling the parameterless SetLevel, which, unlike Start, passes no level
    /// state.
    /// </summary>
    void UpdatePagination()
    {
        if (pageIndex < 1)
        {
            buttonLeft._ButtonState = ButtonState.Disable;
        }
        else
        {
            buttonLeft._ButtonState = ButtonState.Active;
        }

        if (pageIndex >= pagesCount - 1)
        {
            buttonRight._ButtonState = ButtonState.Disable;
        }
        else
        {
            buttonRight._ButtonState = ButtonState.Active;
        }

        for (int i = 0; i < pagesIcon.Length; i++)
        {
            if (i == pageIndex)
            {
                pagesIcon[i].GetComponent<SpriteRenderer>().sprite = pageEnabled;
            }
            else
            {
                pagesIcon[i].GetComponent<SpriteRenderer>().sprite = pageDisabled;
            }
        }

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].Level = pageIndex * levelsPerPageCount + (i + 1);
            levels[i].SetLevel();
        }
    }
}
