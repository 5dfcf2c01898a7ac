/*
 * Routes a click by m_Type: an item sends its own name to ClickItem two levels up, confirm turns
 * loading on then sends ClickConfirm, and notice shows the sibling Notice.
 */
using UnityEngine;

public class ChooseServerClick : MonoBehaviour {
	public enum _Type{
		none,
		item,
		confirm,
		notice,
	}
	
	public _Type m_Type;
	
	void OnClick() {
		switch (m_Type) {
		case _Type.item:
			transform.parent.parent.SendMessage("ClickItem", transform.name);
			break;
		case _Type.confirm:
			_System.netWorld.SetLoading(true);
			transform.parent.SendMessage("ClickConfirm");
			break;
		case _Type.notice:
			transform.parent.parent.FindChild("Notice").gameObject.SetActiveRecursively(true);
			NoticeManager.notice_on = true;
			break;
		default:
		
			break;
		}
	}
}
