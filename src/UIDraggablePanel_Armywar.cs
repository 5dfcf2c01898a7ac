using UnityEngine;

/// <summary>
/// NGUI's draggable panel as the legion war lists use it: once the list is dragged to its end (the
/// scroll bar at 1) it asks the list on the same object for its next page (OnDragEndPoint). The
/// list sets IsLoading while it builds a page, so no second page is asked for meanwhile.
/// </summary>
public class UIDraggablePanel_Armywar : UIDraggablePanel
{
	public bool IsLoading;
	private bool m_atEnd;
	
	void LateUpdate()
	{
		bool atEnd = verticalScrollBar != null && verticalScrollBar.scrollValue >= 1f;
		if(atEnd && !m_atEnd && !IsLoading)
		{
			SendMessage("OnDragEndPoint", SendMessageOptions.DontRequireReceiver);
		}
		m_atEnd = atEnd;
	}
}
