/*
 * Click handler for a shortcut. Unless strong guidance is active, it waits on
 * UISwitchLoading.StartLoading, then switches screens with the inspector-set jumtype and jumpFrom.
 * Afterwards it can notify a GameObject, looked up by name, with a message.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class JumpClick : MonoBehaviour {

    public string ClickEndHandler = string.Empty;//点击后调用方法

    
    public string ClickReceiverName = string.Empty;//方法接收者	

    public jump_type jumtype;
    public jump_from jumpFrom;

    void Awake()
    {

    }
    IEnumerator OnClick()
    {
        //如果新手引导已经开始,点击素材返回
        if(StrongGuidanceManager.isStrongGuide)
        {
            yield break;
        }
		yield return UISwitchLoading.StartLoading();//两帧的延迟显示
		UISystemManager.uiManager.jump_to_ui(jumtype, jumpFrom);

        //Child click 调用ParentObj全局函数 
        if (ClickReceiverName != null && ClickReceiverName != string.Empty && ClickEndHandler != null && ClickEndHandler != string.Empty)
        {
            GameObject tmpObj = GameObject.Find(ClickReceiverName);
            tmpObj.SendMessage(ClickEndHandler, null, SendMessageOptions.DontRequireReceiver);
        }
        


    }

}
