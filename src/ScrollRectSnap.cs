/*
 * Snaps a horizontally dragged grid of items so that one item sits at a fixed cursor point. The
 * drag handlers stop any running snap, and on release they choose a target item. SnapTo records
 * the target position, rescales the items and dispatches onSnapElement, and Update then eases the
 * grid toward that position each frame. LoadItems must fill scrollItems from the grid's direct
 * children before any snapping happens, and Awake does this.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ScrollRectSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {

	public RectTransform grid;
    private List<RectTransform> scrollItems;
    public float cellWidth = 200f;

    /// <summary>
    /// Only x is ever set, so y stays zero and snapping also eases the grid's y to zero.
    /// </summary>
    private Vector3 m_snapPosition = Vector3.zero;
    private Vector3 m_startDragPosition = Vector3.zero;
    private bool m_isSnapping; 
    private float m_startDragTime;
    private RectTransform lastSnappedElement;

    public Signal onStartScrolling = new Signal();
    public Signal<RectTransform> onSnapElement = new Signal<RectTransform>();

    public void LoadItems() {
        
        scrollItems = new List<RectTransform>();
        for (int i = 0; i < grid.childCount; ++i) {
            scrollItems.Add(grid.GetChild(i) as RectTransform);
        }

        if (scrollItems.Count > 0) {
            lastSnappedElement = scrollItems[0];
        }
    }

    void Awake() {
        m_snapPosition = Vector3.zero;
        m_isSnapping = false;
        LoadItems();
    }

	
	void Update () {
        if (!m_isSnapping)
            return;
        // snapDampVel carries the velocity from frame to frame. The easing keeps running until a
        // drag clears m_isSnapping.
        grid.anchoredPosition = Vector3.SmoothDamp(grid.anchoredPosition, m_snapPosition, ref snapDampVel, 0.05f);
	}

    public void SnapToFirst() {
        if (scrollItems.Count == 0) return;
        SnapTo(scrollItems[0]);
    }

    public void SnapTo(RectTransform snapElement) {
        if (snapElement == null) return;
	    m_isSnapping = true;
        // This is the inverse of the cursor formula in OnEndDrag. An item at x 500 with cellWidth
        // 200 gives a grid x of -400, and a grid at -400 puts the cursor back at 500.
        m_snapPosition.x = -snapElement.anchoredPosition.x + cellWidth / 2f;
        lastSnappedElement = snapElement;

        UpdateCanvasGroups (lastSnappedElement);

        onSnapElement.Dispatch(snapElement);
    }

    public void UpdateCanvasGroups(RectTransform selected) {
        for (int i = 0; i < scrollItems.Count; ++i) {
            bool isSelected = selected == scrollItems[i];

			// The selected item is shown at full size and the others at 0.9.
			scrollItems[i].transform.localScale = isSelected ? Vector3.one : new Vector3(0.9f, 0.9f, 0.9f);
		}
    }

    /// <summary>
    /// Returns the item whose x is nearest the cursor, keeping the earlier item on ties, or null
    /// when the list is empty.
    /// </summary>
    private RectTransform FindElementAtCursor(float cursorPosition) {
        RectTransform closestElement = null;
        float closestDistance = float.MaxValue;

        for (int i = 0; i < scrollItems.Count; i++) {
            float distance = Mathf.Abs(scrollItems[i].anchoredPosition.x - cursorPosition);
            if (distance < closestDistance) {
                closestElement = scrollItems[i];
                closestDistance = distance;
            }
        }

        return closestElement;
    }

    public void OnBeginDrag(PointerEventData eventData) {
        onStartScrolling.Dispatch();
        m_isSnapping = false;
        m_startDragPosition = grid.anchoredPosition;
        m_startDragTime = Time.time;
    }

    public void OnEndDrag(PointerEventData eventData) {
        float endDragtime = Time.time;
        float swipeMaxDelay = 0.15f;
        float swipeMinDistance = 60f; // плавный скролл на короткие дистанции скроллинг не срабатывал
        float swipeMaxDistance = 0f;

	    float swipeMinDistanceWhenClose = 1f;

        // сколько мы проскролли
        swipeMaxDistance = Mathf.Abs(m_startDragPosition.x - grid.anchoredPosition.x);

        if (swipeMaxDistance < swipeMinDistanceWhenClose) { // при наведении на иконку кликом не происходит скрола
            return;
        }

        // A release within 0.15 s after more than 60 units counts as a swipe and returns to the
        // previously snapped item. Slower or shorter drags snap to the item nearest the cursor.
        bool isSwipe = Mathf.Abs(endDragtime - m_startDragTime) < swipeMaxDelay
            && swipeMaxDistance > swipeMinDistance;

        float cursorX = -grid.anchoredPosition.x + cellWidth / 2f;

        if (isSwipe) {
            SnapTo(lastSnappedElement);
        }
        else {
            RectTransform target = FindElementAtCursor(cursorX);
			if (target == null) {
				return;
			}
            SnapTo(target);
        }
    }

    // overwrite of the IDragHandler
    public void OnDrag(PointerEventData eventData) {
        // Each drag event stops the easing so that it does not fight the pointer.
        m_isSnapping = false;
    }

    private Vector3 snapDampVel = Vector3.zero;
}
