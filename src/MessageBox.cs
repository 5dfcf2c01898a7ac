/*
 * Confirms or cancels a dialog through named messages. The component sits on the dialog root and
 * on each button. On the root, SetConfirmEventHandler and SetCancelEventHandler write a receiver
 * and a handler name into the MessageBox of the child Confirm_Btn or Cancel_Btn. On a button,
 * OnClick sends that handler name to the receiver, or to the button's grandparent when none is
 * set. It then destroys the button's parent and unloads unused assets.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {
    
    public string confirmEventHandler = "OnTipsDialgConfirmEvent";
    public string cancelEventHandler = "OnTipsDialgCancelEvent";
    /// <summary>
    /// When left null, clicks go to transform.parent.parent instead.
    /// </summary>
    public Transform receiver = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public enum BTN_TYPE
    {
        OK,
        OKCANCEL,
        YES,
        YESNO,
        YESNOCALCEL,
    }
    public enum CHECK_TYPE
    {
        SHOW,
        NOTSHOW,
    }
    /// <summary>
    /// Chooses the handler by this object's name. DontRequireReceiver means a missing method is
    /// silently ignored.
    /// </summary>
    void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "Confirm_Btn":
                if (receiver == null)
                {
                    transform.parent.parent.SendMessage(confirmEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    receiver.SendMessage(confirmEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "Cancel_Btn":
                if (receiver == null)
                {
                    transform.parent.parent.SendMessage(cancelEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    receiver.SendMessage(cancelEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                break;
            default:
                break;
        }
        // Runs for every button name, including unmatched ones, so any click closes the dialog.
        Destroy(transform.parent.gameObject);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Does nothing if no direct child named Confirm_Btn exists. That child must carry its own
    /// MessageBox.
    /// </summary>
    public void SetConfirmEventHandler(Transform receiver, string handler)
    {
        if (transform.FindChild("Confirm_Btn"))
        {
            transform.FindChild("Confirm_Btn").GetComponent<MessageBox>().confirmEventHandler = handler;
            transform.FindChild("Confirm_Btn").GetComponent<MessageBox>().receiver = receiver;
        }
    }

    public void SetCancelEventHandler(Transform receiver, string handler)
    {
        if (transform.FindChild("Cancel_Btn"))
        {
            transform.FindChild("Cancel_Btn").GetComponent<MessageBox>().cancelEventHandler = handler;
            transform.FindChild("Cancel_Btn").GetComponent<MessageBox>().receiver = receiver;
        }

    }
}
