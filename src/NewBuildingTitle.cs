/*
 * Shows a popup with a building description and texture, and destroys itself when confirmed.
 * UIManager.isClickScreen is cleared while the popup exists and set again on confirm. SetInform
 * turns a building enum into a texture name through a table filled on first use. SetInfo takes the
 * texture name directly and increments a static counter on each call. Both give the UITexture its
 * own material copy before setting the texture, and both report the name to the UI manager.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class NewBuildingTitle : MonoBehaviour
{
    [SerializeField]
    UILabel buildDes;
    [SerializeField]
    UITexture tex;

    /// <summary>
    /// Per-instance table that maps each building to its texture name under "buildingTexture/",
    /// filled by SetList.
    /// </summary>
    Dictionary<eBuildingName, string> list = new Dictionary<eBuildingName, string>();

    public static int _num = 0;
    void Awake()
    {
        UIManager.isClickScreen = false;
    }

    string m_handler = string.Empty;
    void Start()
    {
        //点击图标显示NewBuildTitle 父节点下的所有子节点 如果存在2个或者2个以上相同名字的预设则将 不在同一个位置的预设遮住
        int cout = transform.parent.childCount;
		string name = transform.name;
		for (int n=0; n<cout; n++)
        {
            Transform key = transform.parent.GetChild(n);
            // Every sibling with the same name except this one is moved back 15 on z. This runs in
            // each new popup's Start, so an older popup that is still open is pushed back again
            // each time another one starts.
            if (key.name == name && key !=transform)
			{
				Vector3 pos=key.localPosition;
                key.localPosition = new Vector3(pos.x,pos.y,pos.z+15);
			}
        
        }
    }

    bool SetList()
    {
        // Once the table is filled, returns false without changes, so repeated SetInform calls
        // never add a key twice.
        if (list.Count >0 ) return false;
        list.Add(eBuildingName.eChengMeng, "chengmeng"); 
        list.Add(eBuildingName.eSBF_FM, "SBF_FM"); 
        list.Add(eBuildingName.eDJT_ZW, "DJT_ZW"); 
        list.Add(eBuildingName.eGD_BZ, "GD_BZ");
        list.Add(eBuildingName.eSBF_QH, "SBF_QH");      
        list.Add(eBuildingName.eDTJ_LH, "DJT_LH"); 
        list.Add(eBuildingName.eLT, "LT"); 
        list.Add(eBuildingName.eDJT_PY, "DJT_PY");
        list.Add(eBuildingName.eYZ, "YZ");
        list.Add(eBuildingName.eYST_HC, "YST_HC"); 
        list.Add(eBuildingName.eSBF_ZC, "SBF_ZC");  
        list.Add(eBuildingName.eZCS, "ZCS"); 
        list.Add(eBuildingName.eDJT_CC, "DJT_CC"); 
        list.Add(eBuildingName.eHYD, "HYD");
        return true;
    }
    public IEnumerator SetInform(string _text,eBuildingName _type)
    {
        // SetList runs when this expression is evaluated; yielding its bool only delays the rest
        // by one frame. A building missing from the table makes the lookups below throw
        // KeyNotFoundException.
        yield return SetList();
        buildDes.text = _text;
        Debug.Log(list[_type]);
        Texture tex_ = Resources.Load("buildingTexture/" + (list[_type])) as Texture;
        // Copying the material means that changing mainTexture does not change a material that
        // other UITextures share.
        Material m = new Material(tex.material);
        tex.material = m;
        tex.material.mainTexture = tex_;
        UISystemManager.uiManager.AddNewShow(list[_type]);
    }

	public void SetInfo(string text, string texture)
	{
		_num++;
		buildDes.text = text;
		Texture tex_ = Resources.Load("buildingTexture/" + (texture)) as Texture;
		Material m = new Material(tex.material);
		tex.material = m;
		tex.material.mainTexture = tex_;
		UISystemManager.uiManager.AddNewShow(texture);

	}

    //设置该NewBuildTitle的事件回调 
    public void SetRecvHandler(string handler)
    {
        m_handler = handler;
    }

    /// <summary>
    /// The handler name starts empty, so no message is sent unless SetRecvHandler was called. The
    /// message goes to the parent with a null argument, and no error is raised if nothing receives
    /// it.
    /// </summary>
    private void OnClickConfirm(string param)
    {
		if (m_handler != null && m_handler.Length > 0)
		{
			transform.parent.SendMessage(m_handler, null, SendMessageOptions.DontRequireReceiver);
		}
        UIManager.isClickScreen = true;
        Destroy(transform.gameObject);
    }

	

    
}
