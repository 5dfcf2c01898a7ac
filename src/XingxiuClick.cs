/*
 * Dispatches clicks in the constellation screen by the clicked object's name. Each click either
 * calls XingXiu_UI, reached through UISystemManager or a fixed number of parents up, or sends a
 * server request for one of four types.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// 星宿界面点击事件
/// </summary>
public class XingxiuClick : MonoBehaviour {
	/// <summary>
	/// Index passed to Show_window and Set_Huanhua; the default case passes it unchanged, including
	/// -1.
	/// </summary>
	public int id = -1;
	void OnClick () {
		string name = transform.name;
		switch (name) {
		   case "xingxiu_gou":
			Set_Xingxiugou();
			break;
		   case "next":
			UISystemManager.uiManager.gdUI.get_xingxiu().Next_XingXiu(1);
			break;
		    case "prey":
			UISystemManager.uiManager.gdUI.get_xingxiu().Next_XingXiu(-1);
			break;
		   case "xuanwu":
		   case "baihu":
		   case "zhuque":
		   case "qinglong":
			Set_ChooseShow(name);
			break;
		   case "Dianxing_Btn":
			DianXing();
			break;
		   case "close_huanhua":
			UISystemManager.uiManager.set_enable(transform.parent,false,true);
			transform.parent.parent.parent.GetComponent<XingXiu_UI>().close_show();
			break;
		   case "huanhua":
			Set_huanhua();
			break;
		   default:
			// The default case reaches XingXiu_UI four parents up, while the two other cases go
			// three up, so these objects must sit at those depths.
			transform.parent.parent.parent.parent.GetComponent<XingXiu_UI>().Show_window(id);
			break;
				
		}
	}
	/// <summary>
	/// 设置幻化
	/// </summary>
	void Set_huanhua()
	{
		transform.parent.parent.parent.GetComponent<XingXiu_UI>().Set_Huanhua(id);

	}
	/// <summary>
	/// 设置预览
	/// </summary>
	void Set_ChooseShow(string name)
	{
		// Maps baihu to 1, xuanwu to 2, zhuque to 3 and qinglong to 4; for any other name the type
		// stays 0.
		int type=0;
		switch(name)
		{
		  case "baihu":
				type=1;
				break;
		  case "xuanwu":
				type=2;
				break;	
		  case "zhuque":
				type=3;
				break;
		  case "qinglong":
				type=4;
				break;
		}
		
	    ISFSObject lobj = new SFSObject();
		lobj.PutInt("type", type);
		_System.netWorld.Sendqestion("Palace.getConstellationInfo",lobj,false);
		
	}
	/// <summary>
	/// 设置星宿勾的状态
	/// </summary>
	void Set_Xingxiugou()
	{
		UISprite noe = transform.GetComponent<UISprite>();
		if(noe.enabled==false)
		{
			noe.enabled=true;
			UISystemManager.uiManager.gdUI.get_xingxiu().Show_all_effect(true);
		}
		else
		{
			noe.enabled=false;
			UISystemManager.uiManager.gdUI.get_xingxiu().Show_all_effect(false);
		}
	}
	//点星
	void DianXing()
	{
		print(XingXiu_UI.isfight);
		if(XingXiu_UI.isfight)//如果可以挑战
		{
			UISystemManager.uiManager.ShowTipManager.InitTip("挑战胜利则获得对应星宿之翼",UISystemManager.uiManager.transform,eShowTipType.Two,"挑战",32,"XingxiuFight");
		}
		else
		{
			DianXingEffect();
		}
	}
	
	void DianXingEffect()
	{
		// SendMessage calls DianXingEffect on every component of the object two levels up.
		transform.parent.parent.SendMessage("DianXingEffect");
	}
}
