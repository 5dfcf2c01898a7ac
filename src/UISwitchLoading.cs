/*
 * Drives a full-screen loading overlay with a simulated progress bar. The static StartLoading
 * shows the overlay held in UISystemManager.uiManager.m_uiSwitchLoading, sets the shared
 * g_bLoading flag, starts a timeout and animates the bar toward a random target. Callers then push
 * the bar with NextBar and OverBar, and each of these restarts the stepping coroutine toward a new
 * ceiling. StopLoading hides the overlay and zeroes the bar, unless g_bNotCloseOnce tells it to
 * ignore some calls. If loading is still on after m_Timeout seconds, a tips box is spawned whose
 * buttons reach OnReturnMainEvent or OnRebootEvent.
 */
using UnityEngine;
using System.Collections;

public class UISwitchLoading : MonoBehaviour {
	public UISprite m_spriteRolling;
	private int m_rollCount = 0;
	public float m_changCd = 0.2f;
	private float m_Timeout =  15; //超时
	public static int g_bNotCloseOnce = 0;
	
	[SerializeField] public UISlider bar;   //进度条
	[SerializeField] private UILabel barLabel;
	[SerializeField] private Transform runner; // 跑步的人
	
	private void Start() 
	{
	}

	public static bool g_bLoading = false;
	
	public void BarGo(float start, float over)
	{
		if(g_bLoading == false) return;
		// The bar only moves forward: a start below the current value is ignored rather than
		// pulling the bar back.
		if(start < bar.sliderValue) return;

		bar.sliderValue = start;
		// The label is the raw fraction times 100, so 0.5 shows as "50%".
		barLabel.text = start * 100.0f + "%";
		
		StopBarGo();
		StartCoroutine(BarConGo(over));	
	}
	
	public void NextBar()
	{
		if(g_bLoading == false) return;
		bar.sliderValue += 0.01f;
		
		barLabel.text = bar.sliderValue * 100.0f + "%";
		StopBarGo();
		StartCoroutine(BarConGo(bar.sliderValue + 0.2f));	
	}
	
	public void OverBar()
	{
		if(g_bLoading == false) return;
		bar.sliderValue = 0.91f;
		
		barLabel.text = bar.sliderValue * 100.0f + "%";
		StopBarGo();
		StartCoroutine(BarConGo(0.99f));
	}
	
	/// <summary>
	/// Each pass waits for the end of a frame, adds 0.1, moves the runner and starts itself again
	/// until the value reaches over. Because the step is 0.1 the bar can pass the target: going
	/// from 0.0 toward 0.55 runs 0.1, 0.2 … 0.5, then 0.6, and only then stops.
	/// </summary>
	private IEnumerator BarConGo(float over)
	{
		if(bar.sliderValue >= over) yield break;
		
		yield return new WaitForEndOfFrame();
		bar.sliderValue += 0.1f;
		barLabel.text = bar.sliderValue * 100.0f + "%";
		
		float pos_y = -112.0f;
		// pos_y is used as the x coordinate: 0 maps to -112, 0.5 to 0 and 1.0 to 112, so the
		// runner spans 224 units across the bar.
		pos_y += bar.sliderValue * 224.0f;
		
		runner.localPosition = new Vector3(pos_y, -39.4f, -5.0f);
		StartCoroutine(BarConGo(over));	
	}

	public void StopBarGo()
	{
		StopCoroutine("BarConGo");
	}

	private IEnumerator goRolling()
	{
		yield return new WaitForSeconds(m_changCd);
		m_rollCount++;
		// This keeps the count in 0..3, so the sprite name cycles through "0", "1", "2", "3".
		m_rollCount = m_rollCount % 4;
		
		m_spriteRolling.spriteName = string.Empty + m_rollCount;
		StartCoroutine("goRolling");
	}
	
	
	
	public static bool StartLoading()
	{
		if(g_bLoading == true) return true;
		
		g_bLoading = true;
		UISystemManager.uiManager.m_uiSwitchLoading.SetActiveRecursively(true);
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().StartTimeout();
		
		// The integer Range excludes its upper bound, so the first target is 5 or 6 divided by 10,
		// which gives 0.5 or 0.6.
		float start = Random.Range(5, 7) / 10.0f;
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().BarGo(0.0f, start);
		
		return true;
	}
	
	public void StartTimeout()
	{
		DestroyTipsBox();
		StartCoroutine("TimeoutRoutine");
	}
	
	public static bool StopLoading()
	{
		// This still returns true when the close is skipped.
		if(can_close() == false) return true;
		
		DestroyTipsBox();
		UISystemManager.uiManager.m_uiSwitchLoading.SetActiveRecursively(false);
		g_bLoading = false;
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().bar.sliderValue = 0.0f;
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().StopBarGo();
		return true;
	}
	
	/// <summary>
	/// If g_bNotCloseOnce is N &gt; 0, each call decrements it and only the call that reaches 0
	/// closes. With 2, the first call leaves 1 and returns false, and the second returns true; with
	/// 1, the first call already closes.
	/// </summary>
	private static bool can_close()
	{
		if(g_bNotCloseOnce == 0)
			return true;
		
		g_bNotCloseOnce--;
		
		if(g_bNotCloseOnce == 0)
			return true;
		
		return false;
	}
	
	private IEnumerator TimeoutRoutine()
	{
		yield return new WaitForSeconds(m_Timeout);
		Debug.Log("TimeoutRoutine 10!");
		if (g_bLoading)
		{
			GameObject objRes = Resources.Load("UI/Common/BlackLoadingTipsBox") as GameObject;
			GameObject objInst = Instantiate(objRes) as GameObject;
			objInst.name = "BlackLoadingTipsBox";
			
			objInst.transform.parent = transform;
			objInst.transform.localPosition = objRes.transform.localPosition;
			objInst.transform.localScale = objRes.transform.localScale;
		}
	}
	
	public void OnReturnMainEvent()
	{
		DestroyTipsBox();
		_System.netWorld.SendQuestionScenceInfo("User.mainData", true);
	}
	
	public void OnRebootEvent()
	{
		DestroyTipsBox();
		_System.Exit();
	}
	
	/// <summary>
	/// This method is static so the static stop path can use it. It also cancels a pending
	/// TimeoutRoutine, which is why StartTimeout calls it first so that only one fresh timeout is
	/// running.
	/// </summary>
	public static void DestroyTipsBox()
	{
		Transform tran = UISystemManager.uiManager.m_uiSwitchLoading.transform.FindChild("BlackLoadingTipsBox");
		if (tran != null)
		{
			Destroy(tran.gameObject);
		}
		
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().StopCoroutine("TimeoutRoutine");
	}
}
