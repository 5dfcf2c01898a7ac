/*
 * Plain data holder for the world-boss introduction, filled by WorldBossTip from a server reply.
 */
using UnityEngine;

public class WorldBossTipInfo {
	public int worldBossId;
	public int worldBossState;
	public string worldBossName;
	public string worldBossIntro;
	public string tipsAppearTime;
	public string tipsRequire;
	public string tipsReward;
	public string tipsHurtRank;
	
}
