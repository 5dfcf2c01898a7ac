/*
 * Lets the main city chat button be dragged and opens the chat window on a tap. A press arms
 * dragging, a drag starts Update moving the button with the mouse, and release snaps it to the
 * left or right edge. Because _pos keeps the position from before the snap, a click opens chat
 * only when the button was already resting at an edge.
 */
using UnityEngine;
/// <summary>
/// 主城界面聊天框控制 拖动 点击
/// </summary>
public class main_chat_manager : MonoBehaviour {

    Vector3 _pos;
    bool ispress;
    bool can_drap;
    public TweenScale tw;
    void Start()
    {
        _pos = transform.localPosition;
        tw.enabled =true;
    }
    void OnDrag()
    {
        if(!can_drap)
        can_drap = true;
    }
    void OnPress(bool _ispress)
    {
        // Only a fresh press sets ispress; every other call, such as a release, snaps the button
        // and clears both flags.
        if (!ispress&&_ispress)
        {
            ispress = true;
        }
        else
        {
            Vector3 pos = transform.localPosition;
            // _pos takes the position before snapping, so after a real drag its x is off the edge
            // values and the click that follows is ignored.
            _pos = pos;
            // Releasing at x = -100 snaps to -442; releasing at x = 0 or more snaps to 438.56.
            if (pos.x < 0)
            {
                pos.x = -442f;
            }
            else
            {
                pos.x = 438.56f;
            }
            transform.localPosition = pos;
            ispress = false;
            can_drap = false;
        }
        
    }

    void OnClick()
    {
        // An exact comparison against the two snapped x values.
        if (_pos.x == -442f || _pos.x == 438.56f)
        {
            _pos = transform.localPosition;
            UIManager m = UISystemManager.uiManager;
            // No second chat window is opened if one already exists.
            if (m.transform.FindChild("_Chat"))
            {
                return;
            }
            m.GetLoadUI(m.transform, "_Chat");
            m.DeleteObJ();
            m.deleTran = m.chatUI.transform;
            _System.Instance.SetScenceCamera(false, false);
            NetWorld.OneType = 1;
        }
    }

    void Update()
    {
        if (can_drap&&ispress)
        {
            if (transform.name == "chat")
            {
                Vector3 pos = Input.mousePosition;
                // Mouse pixels are shifted so the screen centre is 0; with a width of 960, mouse x
                // 700 becomes 220.
                pos.x = pos.x - Screen.width * 0.5f;
                pos.y = pos.y - Screen.height * 0.5f;
                pos.z = -525f;
                transform.localPosition = pos;
            }
            
        }
    }
}
