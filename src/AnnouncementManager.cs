/*
 * Shows two kinds of announcement: a queued banner whose label steps upward line by line, and a
 * short chat bubble that hides itself after a delay. Set_ann1 plays a message at once if the
 * banner panel is disabled and queues it otherwise. When the coroutine has played a message,
 * next_mes hides the banner and feeds the next queued message back into Set_ann1. Set_ann2 acts
 * only while the static chatOpen flag is set, and Awake sets that flag from the "ChatOpen"
 * preference. Awake must run before either Set method, because it looks up both announcement
 * children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class AnnouncementManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance. Awake only ever sets it to true; any stored value
	/// other than 1 leaves it as it was.
	/// </summary>
	public static bool chatOpen = false;

	private Transform ann1;

	private Transform ann2;

	/// <summary>
	/// FIFO queue of messages that arrived while the banner was busy. next_mes takes them out from
	/// index 0.
	/// </summary>
	private ArrayList ann1_list = new ArrayList();

	public UIPanel icon;

	public float newwait1;

	public float newwait2;

	[SerializeField]
	private UILabel Ann1_tex;

    [SerializeField]
    private TweenColor ts1;

	private Transform _label;

	private float _size;

	private int _times;

	private bool ann1_go;

	private float ann1_speed = 2f;

	private int font_size = 24;

	private int announcementSize = 26;

	private void Awake()
	{
		int num = 0;
		// On first run the preference is stored as 1, so chat bubbles are on by default.
		if (PlayerPrefs.HasKey("ChatOpen"))
		{
			num = PlayerPrefs.GetInt("ChatOpen");
		}
		else
		{
			PlayerPrefs.SetInt("ChatOpen", 1);
			num = 1;
		}
		if (num == 1)
		{
			chatOpen = true;
		}
		ann1 = base.transform.FindChild("announcement1");
		ann2 = base.transform.FindChild("announcement2");
	}

	public void Set_ann1(string mes)
	{
		UIPanel panel = ann1.GetComponent<UIPanel>();
		Transform transform = Ann1_tex.transform;
		UILabel label = transform.GetComponent<UILabel>();
		// An enabled banner panel is the busy flag, so a second message waits in the queue instead
		// of replacing the one on screen.
		if (panel.enabled)
		{
			ann1_list.Add(mes);
			return;
		}
		panel.enabled = true;
		label.text = mes;
        UnityEngine.Debug.Log(mes.Length);
        UnityEngine.Debug.Log(label.relativeSize.x);
		icon.enabled = true;
		Ann1_tex.enabled = true;
        StartCoroutine(ann1_play(transform, 1));
	}

    /// <summary>
    /// relativeSize.y is the label height in lines. Example: for a 3-line label the loop moves the
    /// label up twice by 26, with 4 s between steps, and ends after 12 s in total. With times above
    /// 1 the label returns to the origin and the coroutine restarts; otherwise next_mes runs.
    /// </summary>
    IEnumerator ann1_play(Transform label, int times)
    {
        Vector3 pos = label.localPosition;
        float height = label.GetComponent<UILabel>().relativeSize.y;
        yield return new WaitForSeconds(4f);
        UnityEngine.Debug.Log(height);
        // A one-line label skips the loop and stays up for the first 4 s wait only.
        for (int i = 0; i < height-1; i++)
        {
            label.localPosition = new Vector3(pos.x, pos.y + announcementSize, pos.z);
            pos = label.localPosition;
            yield return new WaitForSeconds(4f);
        }
        times--;
        if (times > 0)
        {
            label.localPosition = new Vector3(0f, 0f, 0f);
            StartCoroutine(ann1_play(label, times));
        }
        else
        {
            next_mes();
        }
    }

    /// <summary>
    /// The tween is enabled while its style is Loop, and its style is then set back to Once.
    /// </summary>
    private void Change_Type()
    {
       ts1.style = UITweener.Style.Loop;
       ts1.enabled = true;
       ts1.style = UITweener.Style.Once;
    }

	/// <summary>
	/// The label keeps scrolling while its x is right of -300 minus _size; with _size 200 the limit
	/// is -500. Each time it passes that limit, one of _times is used up, and at zero the banner
	/// moves on to the next message.
	/// </summary>
	private void ann1_play()
	{
		ann1_go = false;
		if (_label.localPosition.x > -300f - _size)
		{
			ann1_go = true;
		}
		else
		{
			_times--;
			if (_times > 0)
			{
				ann1_go = true;
			}
			else
			{
				next_mes();
			}
		}
	}

	/// <summary>
	/// The panel is disabled before Set_ann1 is called, so Set_ann1 plays the queued message
	/// instead of queueing it again. That is also why RemoveAt(0) afterwards removes that same
	/// message.
	/// </summary>
	private void next_mes()
	{
		ann1.GetComponent<UIPanel>().enabled = false;
		icon.enabled = false;
		Ann1_tex.enabled = false;
		Ann1_tex.transform.localPosition = new Vector3(0f, 0f, 0f);
		if (ann1_list.Count > 0)
		{
			Set_ann1(ann1_list[0].ToString());
			ann1_list.RemoveAt(0);
		}
	}

	public void Set_ann2(string mes)
	{
		if (chatOpen)
		{
            // Stopping by string name cancels a pending hide, so each new bubble gets its full 2.9
            // s. This only works because close_mes is started by name too.
            StopCoroutine("close_mes");
			UIPanel panel = ann2.GetComponent<UIPanel>();
			UILabel label = ann2.FindChild("Label").GetComponent<UILabel>();
			// A lineWidth of 0 turns off wrapping, so relativeSize.x measures the unwrapped text
			// width.
			label.lineWidth = 0;
			Transform background = ann2.FindChild("back");
			label.text = mes;
			// Text wider than 6.5 font sizes is wrapped at 190 and anchored top-left; shorter text
			// is anchored top-right.
			if (label.relativeSize.x > 6.5f)
			{
				label.lineWidth = 190;
				label.pivot = UIWidget.Pivot.TopLeft;
				label.transform.localPosition = new Vector3(-195.64f, -33f, -1f);
			}
			else
			{
				label.pivot = UIWidget.Pivot.TopRight;
				label.transform.localPosition = new Vector3(-13f, -33f, -1f);
			}
            // The size is in font-size units times 24, plus padding. Example: a relativeSize of
            // (4, 1) gives a background of 121 by 44.
            background.localScale = new Vector3(label.relativeSize.x * (float)font_size + 25f, label.relativeSize.y * (float)font_size + 20f, 1f);
			panel.enabled = true;
            StartCoroutine("close_mes");
		}
	}

	private IEnumerator close_mes()
	{
		yield return new WaitForSeconds(2.9f);
		UIPanel main = ann2.GetComponent<UIPanel>();
		main.enabled = false;
	}

	/// <summary>
	/// Each delayed call shortens the next delay of the same type, by 20 s for the banner and by 5
	/// s for the bubble. Any other type does nothing.
	/// </summary>
	private IEnumerator later_mes(int type, string mes)
	{
		switch (type)
		{
		case 1:
			yield return new WaitForSeconds(newwait1);
			newwait1 -= 20f;
			Set_ann1(mes);
			break;
		case 2:
			yield return new WaitForSeconds(newwait2);
			newwait2 -= 5f;
			Set_ann2(mes);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Example: a 29-character message gives 20 s, and a 30-character message gives 50 s.
	/// </summary>
	private float string_to_time(string mes)
	{
		float seconds = 0f;
		int length = mes.Length;
		UnityEngine.Debug.Log(length);
		if (length < 30)
		{
			seconds = 20f;
		}
		else
		{
			seconds = 50f;
		}
		return seconds;
	}

	/// <summary>
	/// Shows or hides the "monitor" child together with all of its descendants.
	/// </summary>
	public void set_monitor(bool type)
	{
		base.transform.FindChild("monitor").gameObject.SetActiveRecursively(type);
	}
}
