/// <summary>
/// The recharge gift panel (Activity/Recharge_present): the level-up gift panel's rows and tool
/// list, filled from the recharge gift reply, which has the same shape.
/// </summary>
public class Recharge_presentManager : Upgrade_presentManager
{
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenRechargeInfo", false);
	}
}
