/*
 * Turns a horizontal swipe over the bag into a page change by sending Drag to the parent object:
 * true for a leftward swipe, false for a rightward one. Touch input is read in Update, and mouse
 * input through OnMouseDown and OnMouseDrag. isSet latches after one message, so each press turns
 * at most one page.
 */
using UnityEngine;

public class BagPageDragContents : MonoBehaviour
{
    public int dis = 200;
    /// <summary>
    /// -9 sets every layer bit except layer 3. The touch branch reacts to any hit within dis, not
    /// only to this object.
    /// </summary>
    int layerMask = -9;
    public int DRAG_RANGE = 100;
    private Vector3 startPoint;
    private bool isSet = true;
    private Vector2 totalDelta;
    private Camera camera;
    // Use this for initialization
    void Start()
    {
        camera = UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (UIManager.isClickScreen) return;
            if (camera == null) return;
            Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, dis, layerMask))
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    totalDelta = Vector2.zero;
                    isSet = false;
                }
                else if (!isSet && touch.phase == TouchPhase.Moved)
                {
                    // Deltas accumulate from the Began frame, so several small moves totalling
                    // DRAG_RANGE pixels count as one swipe.
                    totalDelta = totalDelta + touch.deltaPosition;
                    if (totalDelta.x >= DRAG_RANGE)
                    {
                        isSet = true;
                        transform.parent.SendMessage("Drag", false);
                    }
                    else if (-totalDelta.x >= DRAG_RANGE)
                    {
                        isSet = true;
                        transform.parent.SendMessage("Drag", true);
                    }
                }
            }
        }
    }
    void OnMouseDown() { startPoint = Input.mousePosition; isSet = false; }
    void OnMouseDrag()
    {
        if (isSet) return;
        int dif = (int)(Input.mousePosition.x - startPoint.x);
        if (dif >= DRAG_RANGE)
        {
            transform.parent.SendMessage("Drag", false);
            isSet = true;
        }
        else if (-dif >= DRAG_RANGE)
        {
            transform.parent.SendMessage("Drag", true);
            isSet = true;
        }
    }

    public void Drag(bool direction)
    {
        // Forwards to the parent only inside the editor, without an error if nothing there handles
        // Drag.
        if (Application.isEditor)
            transform.parent.SendMessage("Drag", direction, SendMessageOptions.DontRequireReceiver);
    }
}
