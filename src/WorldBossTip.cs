/*
 * Fills the world-boss introduction tip from a server reply and reacts to the boss state reply.
 * Awake shows the auto-challenge row only when the player has the vip_boss privilege. SetGou keeps
 * the check sprite and WorldBossManager.auto_worldboss in step. A state of 1 sends a visit request
 * with the world-boss ids stored in the main data, while states 0 and 2 show the same not-open
 * warning.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class WorldBossTip : MonoBehaviour
{
	#region Mono
	[SerializeField]
	private UILabel WorldBossName;
	[SerializeField]
	private UILabel WorldBossInstr;
	
	[SerializeField]
	private UILabel ShowTime;
	
	[SerializeField]
	private UILabel tipsRequire;
	
	[SerializeField]
	private UILabel tipsReward;
	
	[SerializeField]
	private UILabel tipsHurtRank;

	[SerializeField]
	private Transform autoboss;

	[SerializeField]
	private UISprite gou;
	[SerializeField]
	private string[] tipStr;


	#endregion

	
	void Awake(){
		// Only players with the vip_boss privilege see the auto-challenge row and its children.
		if(GameDate.vippower.vip_boss){

			Set_autoboss(true);
		}else{

			Set_autoboss(false);
		}
	}

	void Set_autoboss(bool type){
		autoboss.gameObject.SetActiveRecursively(type);
	}
	
	public void SetgetWorldBossActivityIntro(ISFSObject result)
	{

		WorldBossTipInfo tip = new WorldBossTipInfo();
		tip.tipsAppearTime = result.GetUtfString("tipsAppearTime");
		// A colour tag is put in front of the hurt-rank text for display.
		tip.tipsHurtRank = "[007f00]"+ result.GetUtfString("tipsHurtRank");
		tip.tipsRequire = result.GetUtfString("tipsRequire");
		tip.tipsReward = result.GetUtfString("tipsReward");
		tip.worldBossId = result.GetInt("worldBossId");
		tip.worldBossIntro = result.GetUtfString("worldBossIntro");
		tip.worldBossName = result.GetUtfString("worldBossName");
		tip.worldBossState = result.GetInt("worldBossState");	

		// The key is optional; without it the check sprite and the shared flag stay as they are.
		if(result.ContainsKey("autoChallenge")){
			SetGou(result.GetBool("autoChallenge"));
		}
		SetWorldBossTipInfo(tip);
	}

	/// <summary>
	/// Sets the tick and the static flag together, so BossClick.auto_boss reads the same state the
	/// tip shows.
	/// </summary>
	public void SetGou(bool type){
		gou.enabled = type;
		WorldBossManager.auto_worldboss = type;
	}

	void SetWorldBossTipInfo(WorldBossTipInfo tip)
	{
		WorldBossName.text = tip.worldBossName;
		
		WorldBossInstr.text = tip.worldBossIntro;
		
		ShowTime.text = tip.tipsAppearTime;
		
		tipsRequire.text = tip.tipsRequire;
		
		tipsReward.text = tip.tipsReward;
		
		tipsHurtRank.text = tip.tipsHurtRank;
	}
	public void SetgetWorldBossState(ISFSObject result)
	{
		int worldBossState = result.GetInt("state");
		switch(worldBossState)

		{
			case 0:

			UISystemManager.uiManager.Load_Tx_Warming("活动还没开启！",2);
		break;
			// Sends Friend.visitFriend with the role id and user id stored for the world boss in
			// the main data. States other than 0, 1 and 2 do nothing.
			case 1:
			//请求去世界boss场景
			SFSObject so = new SFSObject();

			so.PutInt("friendRoleId", _System.gamedate.GetMainDate().worldBossInUserRoleId);

			so.PutInt("friendUserId", _System.gamedate.GetMainDate().worldBossInUserId);

			_System.netWorld.Sendqestion("Friend.visitFriend",so, false);
		break;
			case 2:

			UISystemManager.uiManager.Load_Tx_Warming("活动还没开启！",2);
		break;
		}
	}
}
