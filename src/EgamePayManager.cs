using UnityEngine;

/// <summary>
/// The egame recharge page: its tabs choose how PayManager.Pay pays through the Android side,
/// by SMS ("paySms") or by the platform's other ways ("pay").
/// </summary>
public class EgamePayManager : MonoBehaviour
{
	public enum PayType
	{
		sms,
		others
	}

	public static PayType g_payType = PayType.sms;

	/// <summary>
	/// Sent by PayClick (sms_pay, others_pay) with the name of the tab clicked.
	/// </summary>
	void ClickTab(string name)
	{
		g_payType = name.Contains("sms") ? PayType.sms : PayType.others;
	}
}
