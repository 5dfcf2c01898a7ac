using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The dungeon reward activity panel (Activity/MoneyGo_UI): what the dungeons give more of while it
/// runs (assets or reputation, GameDate.MoneygoType), its description and its time.
/// </summary>
public class MoneyGoManager : MonoBehaviour
{
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UILabel intro, time;
	
	public void set_ui(ISFSObject result)
	{
		icon.spriteName = GameDate.MoneygoType == 2 ? "moneygo_reputation" : "moneygo_assets";
		intro.text = result.GetUtfString("desc");
		time.text = result.GetUtfString("startTime");
	}
}
