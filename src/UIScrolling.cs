/*
 * Abstract touch-driven vertical list for Unity's immediate-mode GUI, laid out in 1024 by 768
 * virtual units. Update turns single-finger drags into scrolling, taps into a selected row index
 * and a release flick into inertial scrolling that slows to zero and reverses at the list ends.
 * OnGUI refreshes the list size and draws a scroll view, asking the subclass's RowContent to draw
 * only the rows that overlap the visible window.
 */
using UnityEngine;


public abstract class UIScrolling : MonoBehaviour 
{	
	public GUISkin optionsSkin;            // GUISkin for Options.
    public GUIStyle rowSelectedStyle;

    public Texture2D rowSelected;

	public Rect rectBackgroundScrollView; 
	public Rect rectWindowScrollView;
	public Texture2D backgroundScrollView;
    public int numRows;
	public Vector2 rowSize;

    /// <summary>
    /// A row index, or -1 when no row is selected; any drag, cancel or touch outside the list
    /// clears it.
    /// </summary>
    private int selected = -1;
    private float scrollVelocity;//list speed
    private float timeTouchPhaseEnded;//when player not touch the screen the sroll view to continue moving
    private float speeedMove = 32; //scroll view speed move
    private float inertiaDuration = 0.75f;

    private Vector2 scrollPosition;
    private Vector2 windowMargin;//for window 
    private Vector2 listMargin;//for list view 
    private Rect windowRect;//window rect
    private Vector2 listSize;

    public void Start()
	{
        inertiaDuration = 1.0f;
		windowMargin = new Vector2 (50, 200);		
		listSize = new Vector2 (10, 25);		
		
	}
	
	public void Update()
	{
		// With no touch or several touches the list coasts on the release velocity instead of
		// following a finger.
		if (Input.touchCount != 1)
		{

			selected = -1;
            if (scrollVelocity != 0.0f)
			{

                // Fraction of the inertia period elapsed since release. With inertiaDuration 1.0
                // and 0.5 seconds gone, the frame velocity is half the release velocity.
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				
				// Reverses the motion when it runs past the top or the last scrollable row, so the
				// list bounces back instead of scrolling away.
				if( (scrollPosition.y <= 0 && scrollVelocity < 0) ||  (scrollPosition.y >= (numRows * rowSize.y)-listSize.y && scrollVelocity > 0))
				{
                    scrollVelocity = -scrollVelocity;
				}

                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.y += frameVelocity * Time.deltaTime;

				if (t >= 1.0f)
				{
					scrollVelocity = 0.0f;
				}
			}
			return;
		}


        Touch touch = Input.touches[0];
		bool inList = IsTouchInsideList(touch.position);

		if (touch.phase == TouchPhase.Began && inList)
		{
			selected = TouchToRowIndex(touch.position);
            scrollVelocity = 0.0f;
		}
		else if (touch.phase == TouchPhase.Canceled || !inList)
		{
			selected = -1;
		}
		else if (touch.phase == TouchPhase.Moved && inList)
		{
			selected = -1;
			scrollPosition.y += touch.deltaPosition.y;
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			if (selected > -1 && inList)
			{
				Debug.Log("Player selected row " + selected);
			}
			else
			{

				if (Mathf.Abs(touch.deltaPosition.y) >= 10)
				{
                    // Release velocity in pixels per second, truncated to a whole number: 20
                    // pixels over 0.016 seconds gives 1250. Slower flicks leave the previous
                    // velocity.
                    scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
				}
				timeTouchPhaseEnded = Time.time;
			}
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = optionsSkin;
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1.0f));
		windowRect = rectWindowScrollView;
		listSize = new Vector2 (windowRect.width - (2 * listMargin.x), windowRect.height - (2 * listMargin.y));
		DoWindow ();
	}

	private void DoWindow ()
	{
		Rect windowRect = rectWindowScrollView;
       
        GUI.DrawTexture(rectBackgroundScrollView, backgroundScrollView);

		Rect scrollSize = new Rect (0, 0, this.rowSize.x, this.numRows * rowSize.y);
        scrollPosition = GUI.BeginScrollView(windowRect, scrollPosition, scrollSize, false, false);

		Rect rowRect = new Rect (0, 0, rowSize.x, rowSize.y);
		
		for (int i = 0; i < numRows; i++)
		{
			// Skips rows wholly outside the visible window, so RowContent is called only for rows
			// on screen.
			if (rowRect.yMax >= scrollPosition.y && rowRect.yMin <= (scrollPosition.y + windowRect.height ) )
			{
                RowContent(rowRect, i);
			}
			rowRect.y += rowSize.y;
		}
		
		GUI.EndScrollView();
		
	}
	
	private int TouchToRowIndex (Vector2 touchPos)
	{
		// Flips the touch y, which counts from the bottom, into GUI units from the top, then adds
		// the scroll offset so the row index is taken from the list content.
		float adjustedYPos = (Screen.height - touchPos.y) * 768.0f / Screen.height;
		adjustedYPos += scrollPosition.y;
		adjustedYPos -= windowRect.y;
		adjustedYPos -= listMargin.y;
		
		int rowIndex = (int) (adjustedYPos / rowSize.y);
		// Clamps a touch below the last row to the last row.
		rowIndex = Mathf.Min (rowIndex, numRows - 1);
		
		return rowIndex;		
	}
	
	private bool IsTouchInsideList (Vector2 touchPos)
	{		
		// The touch in the GUI's 1024 x 768 units, which the list is drawn in.
		Vector2 adjustedTouchPos = new Vector2 (touchPos.x * 1024.0f / Screen.width, (Screen.height - touchPos.y) * 768.0f / Screen.height);
		
		Rect listRect = new Rect (listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y);
		return listRect.Contains (adjustedTouchPos);
	}
	
    public abstract void RowContent(Rect rectRow, int rowIndex);

}
