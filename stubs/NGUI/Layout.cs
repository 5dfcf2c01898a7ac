// Replacement for the NGUI toolkit (2.x): the grid that lays its children out in cells, the panel
// with its clipping rectangle, and the draggable panel parts (nothing is dragged without a pointer).
using UnityEngine;

/// <summary>Lays its active children out in cells, in child order: a row (or a column) that starts a
/// new line every maxPerLine children (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Set to lay the children out on the next LateUpdate.</summary>
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (!repositionNow)
			return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			int col = arrangement == Arrangement.Horizontal ? along : across;
			int row = arrangement == Arrangement.Horizontal ? across : along;
			child.localPosition = new Vector3(cellWidth * col, -cellHeight * row, child.localPosition.z);
			i++;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 m_ClipRange;

	/// <summary>The clipping rectangle: centre x, y, then width and height.</summary>
	public Vector4 clipRange { get { return m_ClipRange; } set { m_ClipRange = value; } }

	/// <summary>Moves the clipping rectangle's centre, keeping its size (a bar shown through a sliding window).</summary>
	public void SetCen(Vector2 center)
	{
		m_ClipRange.x = center.x;
		m_ClipRange.y = center.y;
	}
}

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float m_Value;

	/// <summary>Where the bar stands, 0 (top) to 1.</summary>
	public float scrollValue { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;
}

/// <summary>Marks a widget whose drag scrolls the draggable panel it is in.</summary>
public class UIDragPanelContents : MonoBehaviour
{
}
