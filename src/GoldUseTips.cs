// 元宝确认对话框脚本
using UnityEngine;

/// <summary>
/// The same script sits on the dialog root, which holds its config, and on its Yes/No buttons,
/// which handle clicks. Button clicks read the settings from the parent.
/// </summary>
public class GoldUseTips : MonoBehaviour {

    public string m_yesEventHandler = "OnGoldUseTipsYesClick";
	// 名称
	public string m_saveName;
	
	// 注册确认事件
	public string yesEventHandler
	{
		get
		{
			return m_yesEventHandler;
		}
		set
		{
			m_yesEventHandler = value;
		}
	}
	
	// 名称
	public string saveName
	{
		get
		{
			return m_saveName;
		}
		set
		{
			m_saveName = value;
		}
	}
	
	// 注册取消事件
	public string noEventHandler = "OnGoldUseTipsNoClick";
	
	// 初始化
	void Start ()
	{
		
	}
	
	// 更新
	void Update ()
	{
		
	}
	
	// 对话框被点击
	void OnClick ()
	{
        string targetName = transform.name;
        // The parent must have a "Checkbox" child with a UICheckbox.
        bool isCheck = transform.parent.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked;
        string saveName = transform.parent.GetComponent<GoldUseTips>().saveName;
        string yesEventHandler = transform.parent.GetComponent<GoldUseTips>().m_yesEventHandler;

        if (yesEventHandler == "SendAdditional")
        {
            UIManager.isClickScreen = true;
        }


        switch (targetName)
        {
            case "Yes":
                if (isCheck)
                {
                    PlayerPrefs.SetInt(saveName, 1);
                   
                }
                else
                {
                    PlayerPrefs.SetInt(saveName, 0);
                }
                // Saves the opt-out along with the next reset time, so the choice can expire.
                PlayerPrefs.SetString(saveName + "_Time", _System.GetNextRestTime(23, 59, 59));
                // The dialog's owner up the hierarchy receives the Yes event by method name. No
                // event is sent on No.
                transform.parent.SendMessageUpwards(yesEventHandler, null, SendMessageOptions.DontRequireReceiver);
                break;
            case "No":

                break;
        }
        
        // The dialog is destroyed on any click, Yes or No.
        UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	}
	
	
}
