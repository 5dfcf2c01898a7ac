using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

/// <summary>
/// Zhen ji.征集界面行数据
/// </summary>

public class ZhenJI : MonoBehaviour
{ 
    [SerializeField]
    private Transform[] N;//征集列表行数  
    
    public void SetZhengJiInfo( Duplicate.CLevyRequest[] _lrInfo)
    {        
        // A list longer than the row array leaves every row untouched.
        if (_lrInfo.Length <= N.Length)
        {
            for (int i = 0; i < _lrInfo.Length; i++)
            {                               
                    // The request id becomes the row's name, which zhengjiClick converts back to
                    // an int when the row is clicked.
                    N[i].name = _lrInfo[i].id.ToString();                                                                              	              		
                    N[i].FindChild("Num").GetComponent<UILabel>().text = _lrInfo[i].ration.ToString();
                    N[i].FindChild("Time").GetComponent<UILabel>().text = _lrInfo[i].waittime.ToString();                    
            }
        }
    }
}
