using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// UIControls -> TipOne
/// 这是一个UI提示功能类，全局调用，面向单服务器的游戏需求
/// 1.弹出确认对话框
/// 2.询问对话框
/// 3.提示对话框
/// </summary>
public class ShowTip : MonoBehaviour {

	/// <summary>
	/// 遮罩At the specified _mask.
	/// </summary>
	public void SetLaskMask(int _mask)
	{
		mask = _mask;
	}

	private int mask = 0;
	
	/// <summary>
	/// 初始化Tip 提示.
	/// </summary>
	/// <param name='_des'>
	/// _des 显示文本.
	/// </param>
	/// <param name='_tran'>
	/// _tran 所要加载的位置.
	/// </param>
	/// <param name='_type'>
	/// _type  类型.
	/// </param>
	public void InitTip(string _des,Transform _tran,eShowTipType _type)
	{
		switch(_type)
		{
			case eShowTipType.one:
				// Only the single-button tip stops the loading indicator; the two-button tip
				// leaves it running.
				GameObject go = Resources.Load("UI/TipOne") as GameObject;
				UISwitchLoading.StopLoading();
				SetTipInfo(go,_tran,_des);
				break;
			case eShowTipType.Two:
				GameObject go2 = Resources.Load("UI/TipTwo") as GameObject;
				SetTipInfo(go2,_tran,_des);
				break;
		}
	}

	/// <summary>
	/// 初始化Tip 提示.
	/// </summary>
	/// <param name='_des'>
	/// _des 显示文本.
	/// </param>
	/// <param name='_tran'>
	/// _tran 所要加载的位置.
	/// </param>
	/// <param name='_type'>
	/// _type  类型.
	/// </param>
	public void InitTip(string _des,Transform _tran,eShowTipType _type,float scale)
	{
		switch(_type)
		{
			case eShowTipType.one:
				GameObject go = Resources.Load("UI/TipOne") as GameObject;
				UISwitchLoading.StopLoading();
				SetTipInfo(go,_tran,_des,scale);
				break;
			case eShowTipType.Two:
			GameObject go2 = Resources.Load("UI/TipTwo") as GameObject;
				SetTipInfo(go2,_tran,_des,scale);
				break;
		}
	}


	/// <summary>
	/// 初始化主界面内的tip提示消息
	/// </summary>
	/// <param name='_des'>
	/// _des 文字内容.
	/// </param>
	/// <param name='_tran'>
	/// _tran 窗口进入区域.
	/// </param>
	/// <param name='_type'>
	/// _type 提示类型.
	/// </param>
	/// <param name='btn_des'>
	/// btn_des按钮名字.
	/// </param>
	/// <param name='scale'>
	/// 缩放参数
	/// </param>
    public void InitTip(string _des,Transform _tran,eShowTipType _type,string btn_des,float scale,string btn_case = "") {
        
            // Only one_des and Two create anything here; any other type does nothing.
            if (_type == eShowTipType.one_des)
            {
                GameObject objOne = Resources.Load("UI/TipOne") as GameObject;
                SetLoadTipOne(objOne, _tran, _des, btn_des, scale);
            }
            else if (_type == eShowTipType.Two)
            {
                GameObject objTwo = Resources.Load("UI/TipTwo") as GameObject;
                SetLoadTipTwo(objTwo, _tran, _des, btn_des, scale,btn_case);
            }

	}

	/// <summary>
	/// 设置Tip弹出框体
	/// </summary>
	/// <param name='obj'>
	/// 提示框体预设.
	/// </param>
	/// <param name='_tran'>
	/// 窗口进入区域.
	/// </param>
	/// <param name='_des'>
	/// 文字提示.
	/// </param>
	void SetTipInfo(GameObject obj,Transform _tran,string _des)
	{
		GameObject go = GameObject.Instantiate(obj) as GameObject;
		go.transform.parent = _tran;
		
		// Each existing tip of the same name pushes the new one 5 units further along z so it
		// draws in front; for example, two earlier tips give z = -461 - 10 = -471. The count
		// includes the new tip, which is already parented.
		int tipNum = 0;
		for(int i = 0, count = _tran.GetChildCount(); i < count ; ++i)
		{	
			if(_tran.GetChild(i).name==obj.name){
				tipNum += 5;
			}
		}
		go.transform.localPosition = new Vector3(0,0, (float)(- 461  - tipNum));
		go.transform.localScale = Vector3.one;
		go.name = obj.name;
		Transform tip_2 = go.transform.FindChild("GameObject");
		Transform des = tip_2.FindChild ("Des");

		// This check runs after tip_2 has been used, so a missing child throws before the log is
		// written.
		if(tip_2 == null)
		{
			Debug.Log("----find no Tip/Des--");
		}
		des.GetComponent<UILabel>().text = _des;
		// Tips shown while BigLoading exists, or the two listed exit prompts, are moved to z =
		// -560 so they sit in front of stacked tips.
		if(UISystemManager.uiManager.transform.FindChild("BigLoading")||_des == "你确定要离开游戏" || _des == "连接服务器超时，\n点击确定将离开游戏？")
			go.transform.localPosition = new Vector3(0,0,(float)(- 560));
		
	}
	
	/// <summary>
	/// 设置Tip(指定参数) 弹出框体
	/// </summary>
	/// <param name='obj'>
	/// 提示框体预设.
	/// </param>
	/// <param name='_tran'>
	/// 窗口进入区域.
	/// </param>
	/// <param name='_des'>
	/// 文字提示.
	/// </param>
	/// <param name='scale'>
	/// 文字大小
	/// </param>
	void SetTipInfo(GameObject obj,Transform _tran,string _des,float scale)
	{
		GameObject go = GameObject.Instantiate(obj) as GameObject;
		go.transform.parent = _tran;

		int tipNum = 0;
		for(int i = 0, count = _tran.GetChildCount(); i < count ; ++i)
		{	
			if(_tran.GetChild(i).name==obj.name){
				tipNum += 5;
			}
		}
		go.transform.localPosition = new Vector3(0,0, (float)(- 461  - tipNum));
		go.transform.localScale = Vector3.one;
		go.name = obj.name;
		Transform tip_2 = go.transform.FindChild("GameObject");
		Transform des = tip_2.FindChild ("Des");//标题内容
		if(tip_2 == null)
		{
			Debug.Log("----find no Tip/Des--");
		}
		des.GetComponent<UILabel>().text = _des;
		// A z scale of 0 flattens the label; only x and y take the given scale.
		des.localScale = new Vector3(scale,scale,0f);
		
		if(UISystemManager.uiManager.transform.FindChild("BigLoading")||_des == "你确定要离开游戏" || _des == "连接服务器超时，\n点击确定将离开游戏？")
			go.transform.localPosition = new Vector3(0,0,(float)(- 560));
		
	}
	
	/// <summary>
	/// 设置Tip 弹出框体1
	/// </summary>
	/// <param name='obj'>
	/// 提示框体预设.
	/// </param>
	/// <param name='_tran'>
	/// 窗口进入区域.
	/// </param>
	/// <param name='_des'>
	/// 文字提示.
	/// </param>
	/// <param name='btn_des'>
	///btn按钮的文字提示
	/// </param>
	/// <param name='scale'>
	/// 文字大小
	/// </param>
	void SetLoadTipOne(GameObject obj, Transform _tran, string _des, string btn_des, float scale)
    {
        GameObject go = GameObject.Instantiate(obj) as GameObject;
        go.transform.parent = _tran;

        int tipNum = 0;
      
               for(int i = 0, count = _tran.GetChildCount(); i < count ; ++i)
        {	
            if(_tran.GetChild(i).name==obj.name){
				tipNum += 5;
           }
    }
         go.transform.localPosition = new Vector3(0,0, (float)(- 461  - tipNum));
        go.transform.localScale = Vector3.one;
        go.name = obj.name;
        Transform tip_2 = go.transform.FindChild("GameObject");
        Transform des = tip_2.FindChild("Des");//标题内容
        if (tip_2 == null)
        {
            Debug.Log("----find no Tip/Des--");
        }
        des.GetComponent<UILabel>().text = _des;
        des.localScale = new Vector3(scale, scale, 0f);
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你确定要离开游戏" || _des == "连接服务器超时，\n点击确定将离开游戏？")
            go.transform.localPosition = new Vector3(0, 0, (float)(-560));

        UILabel ok = tip_2.FindChild("OK").FindChild("Des").GetComponent<UILabel>();
        ok.text = btn_des;
        // The button is renamed so ClickTip handles it as a cancel and never runs SetOk.
        tip_2.FindChild("OK").name = "Chance";
    }
	/// <summary>
	/// 设置Tip 弹出框体2
	/// </summary>
	/// <param name='obj'>
	/// 提示框体预设.
	/// </param>
	/// <param name='_tran'>
	/// 窗口进入区域.
	/// </param>
	/// <param name='_des'>
	/// 文字提示.
	/// </param>
	/// <param name='btn_des'>
	///btn按钮的文字提示
	/// </param>
	/// <param name='scale'>
	/// 文字大小
	/// </param>
    void SetLoadTipTwo(GameObject obj, Transform _tran, string _des, string btn_des, float scale,string btn_case="")
    {
        GameObject go = GameObject.Instantiate(obj) as GameObject;
        go.transform.parent = _tran;
		int tipNum = 0;
		for(int i = 0, count = _tran.GetChildCount(); i < count ; ++i)
		{	
			if(_tran.GetChild(i).name==obj.name){
				tipNum += 5;
			}
		}
		go.transform.localPosition = new Vector3(0.0f,0.0f, (float)(-461 - tipNum));
		go.transform.localScale = Vector3.one;
        go.name = obj.name;
        Transform tip_2 = go.transform.FindChild("GameObject");
        Transform des = tip_2.FindChild("Des");
        if (tip_2 == null)
        {
            Debug.Log("----find no Tip/Des--");
        }
        des.GetComponent<UILabel>().text = _des;
        des.localScale = new Vector3(scale, scale, 0f);
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你确定要离开游戏" || _des == "连接服务器超时，\n点击确定将离开游戏？")
            go.transform.localPosition = new Vector3(0, 0, (float)(-560));

        UILabel ok = tip_2.FindChild("OK").FindChild("Des").GetComponent<UILabel>();
        ok.text = btn_des;
        // A given btn_case names the button, which picks the ClickTip branch that runs; otherwise
        // it acts as a cancel.
        if (btn_case != string.Empty)
        {   
            tip_2.FindChild("OK").name = btn_case;
        }
        else {
            tip_2.FindChild("OK").name = "Chance";
        }
       
    }
	
	#region 窗口动画自动关闭功能
	/// <summary>
	/// A tip at y = 400 is destroyed together with its parent; at y = 0 it gets a short bounce.
	/// </summary>
	void TweenPosOK()//检索弹出框体内置脚本
	{
		if(transform.localPosition.y == 400)
		{
			UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
		}else if(transform.localPosition.y == 0)
		{
			StartCoroutine(UIBuffer(transform));
		}
	}
	IEnumerator UIBuffer(Transform tran)//弹出框体自动关闭功能
	{
		// Subtracting (0,-5,0) moves it up 5, then the same offset is added back after 0.1 s, so
		// the end position equals the start.
		tran.localPosition -= new Vector3(0,-5,0);
		yield return new WaitForSeconds(0.1f);
		tran.localPosition += new Vector3(0,-5,0);
	}
	#endregion
}
