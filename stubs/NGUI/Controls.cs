// Replacement for the NGUI toolkit (2.x): the controls that keep a value the code reads or sets (a
// slider's value, a checkbox that a click toggles, an image button's sprite, an input's label and
// focus and submit, a popup list's items and selection) and the button that sends a message by name.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float m_Value = 1f;

	/// <summary>0 to 1.</summary>
	public float sliderValue { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
}

/// <summary>Starts as startsChecked says; a click toggles it. Checkboxes under one radioButtonRoot are
/// the options of one choice: checking one unchecks the others, and a click leaves a checked one checked.</summary>
public class UICheckbox : MonoBehaviour
{
	/// <summary>The checkbox whose change is being handled, if any.</summary>
	public static UICheckbox current;

	public bool startsChecked = true;
	public Transform radioButtonRoot;

	bool m_Checked;
	bool m_Started;

	public bool isChecked
	{
		get { return m_Started ? m_Checked : startsChecked; }
		set
		{
			if (value && radioButtonRoot != null)
				foreach (Transform option in radioButtonRoot)
				{
					UICheckbox other = option.GetComponent<UICheckbox>();
					if (other != null && other != this && other.radioButtonRoot == radioButtonRoot)
					{
						other.m_Started = true;
						other.m_Checked = false;
					}
				}
			m_Started = true;
			m_Checked = value;
		}
	}

	void Start()
	{
		if (!m_Started)
		{
			m_Started = true;
			m_Checked = startsChecked;
		}
	}

	void OnClick()
	{
		if (radioButtonRoot == null || !isChecked)
			isChecked = !isChecked;
	}
}

/// <summary>A button: normalSprite names the sprite its background shows when not pressed.</summary>
public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
}

/// <summary>A button that calls a method by name: on a click it sends functionName to target (this
/// object when none), with the clicked object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A text field: its text is its label's; while selected (a touch on it) the label shows a caret "|".
/// Return submits the selected field: it lets go and sends functionName to eventReceiver (this object
/// when none) with its text.</summary>
public class UIInput : MonoBehaviour
{
	static UIInput s_Selected;

	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public bool selected
	{
		get { return s_Selected == this; }
		set
		{
			if (value == selected)
				return;
			if (value && s_Selected != null)
				s_Selected.selected = false;
			s_Selected = value ? this : null;
			if (label == null)
				return;
			if (value)
				label.text += "|";
			else if (label.text.EndsWith("|"))
				label.text = label.text.Substring(0, label.text.Length - 1);
		}
	}

	/// <summary>A touch selects the field; a touch elsewhere lets it go.</summary>
	void OnSelect(bool isSelected)
	{
		selected = isSelected;
	}

	void Update()
	{
		if (!selected || !Input.GetKeyUp(KeyCode.Return))
			return;
		selected = false;
		(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, label.text, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A choice among items; a new selection is sent as OnSelectionChange(selection) to eventReceiver.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;

	[SerializeField] string m_Selection;

	public string selection
	{
		get { return m_Selection; }
		set
		{
			if (m_Selection == value)
				return;
			m_Selection = value;
			if (eventReceiver != null)
				eventReceiver.SendMessage("OnSelectionChange", value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
