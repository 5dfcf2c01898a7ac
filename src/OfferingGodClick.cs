/*
 * Routes clicks in the offering panel by object name. The first burner sends its request at once.
 * The two paid burners and the summon button store the request in ClickTip's static fields and
 * open a two-button confirmation. The three auto toggles go to OfferingGod. Closing asks the
 * server for legion info before destroying the panel.
 */
using UnityEngine;

public class OfferingGodClick : MonoBehaviour {

	void OnClick()
	{
		switch(transform.name)
		{
		case "Close":
				SetClose();
			break;
		case "burner0":
			Setburner0();
			break;
		case "burner1":
			Setburner1();
			break;
		case "burner2":
			Setburner2();
			break;

		case "God":
			SetGod();
			break;
		case "gou1":
		case "gou2":
		case "gou3":
			SetAutoGod();
			break;
		}
	}

	void SetAutoGod()
	{
		UISprite gou = transform.GetComponent<UISprite>();
		// The toggle sits three levels under the OfferingGod root; if that ancestor has another
		// name, the click is ignored.
		Transform family = transform.parent.parent.parent;
		if(family.name == "OfferingGod")
		{
			OfferingGod offer = family.GetComponent<OfferingGod>();
			// A hidden tick turns auto offering on for this toggle, and a shown tick turns it off.
			if(gou.enabled == false)
			{
				offer.SetAutoOfferGod(gou,transform.name);
			}
			else
			{
				offer.SetOffOffer();
			}
		}
	}

	void SetClose()
	{
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo",false);
		Destroy(transform.parent.gameObject);
	}

	void Setburner0()
	{
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		// Burner types are 1, 2 and 3 for burner0, burner1 and burner2.
		obj.PutInt("type",1);
		_System.netWorld.Sendqestion("Legion.offeringGod",obj,false);
	}

	void Setburner1()
	{
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		obj.PutInt("type",2);
		ShowTip("你确定花费50元宝","Legion.offeringGod",obj);
	}

	void Setburner2()
	{
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		obj.PutInt("type",3);
		ShowTip("你确定花费150元宝","Legion.offeringGod",obj);
	}

	void SetGod()
	{
		int assets =transform.parent.GetComponent<OfferingGod>().callWarlordRewardAssets;
		string s = "你确定花费500元宝召唤武神?" + "\n" + "[00CC00]武神可使全军团祭神收益加100%" + "\n" + "召唤者可获奖励" + assets + "声望";
		// The summon request carries no parameter object.
		ShowTip(s,"Legion.callWarlord",null);
	}

	void ShowTip(string tip,string message,Sfs2X.Entities.Data.SFSObject o)
	{
		Transform tra = UISystemManager.uiManager.transform;
		ShowTip showTip = tra.GetComponent<ShowTip>();
		// The confirmation reads these static fields when the player accepts, so they are set
		// before InitTip opens it.
		ClickTip.tipType = TipType.message;
		ClickTip.message = message;
		ClickTip.o = o;
		showTip.InitTip(tip,tra,eShowTipType.Two);
	}
}
