/// <summary>
/// Plain record of one legion boss info reply, filled by ArmyBossCall from keys of matching names;
/// the leave time counts down in seconds.
/// </summary>
public class CArmyBossCall
{
	public int legionBossId;

	public string legionBossName;

	public int legionBossState;

	public int legionBossLeaveStartTime;

	public int nowLegionContribution;

	public int maxLegionContribution;

	public string legionBossIntro;

	public string tipsCondition;

	public string tipsReward;

	public string tipsHurtRank;

	public int legionBossLevel;

	public string tipsBossLevel;

	public string tipsLegionBossClose;
}
