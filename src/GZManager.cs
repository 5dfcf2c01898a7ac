/*
 * Fills the current and next panels of a prefab that GLManager.LoadGZ_BG instantiates before
 * calling AssignmentDes. The two containers are found by the names in current and after, and the
 * four labels inside each by the cur_ and aft_ names; all eight get placeholder text.
 */
using UnityEngine;

public class GZManager : MonoBehaviour {
	
	//当前功座
	public string current; // --10个功座
	
	
	public string cur_gz; // 功座
	public string cur_sw; // 声望
	public string cur_sx;//属性();
	public string cur_jb; // 金币
	//----------------------------------------
	public string after;
	//下一个功座
	public string aft_gz;
	public string aft_sw;
	public string aft_sx;
	public string aft_jb;
	
	// Use this for initialization
	void Start () {
	
	}
	#region 脚本赋值
	/// <summary>
	/// assignments the description.
	/// 脚本赋值
	/// </summary>
	public void AssignmentDes()
	{
		Transform cur = transform.FindChild(current);
		Transform aft = transform.FindChild(after);
		
		// Both containers must exist before any label is written, so if one is missing all eight
		// labels stay unchanged.
		if(cur==null||aft==null)
		{
			Debug.LogError("find gzmananer child is missing");
			return;
		}
		
		
		cur.FindChild(cur_gz).GetComponent<UILabel>().text = "LLL";
		cur.FindChild(cur_jb).GetComponent<UILabel>().text = "LLL";
		cur.FindChild(cur_sw).GetComponent<UILabel>().text = "LLL";
		cur.FindChild(cur_sx).GetComponent<UILabel>().text = "LLL";
		
		aft.FindChild(aft_gz).GetComponent<UILabel>().text = "LLL";
		aft.FindChild(aft_jb).GetComponent<UILabel>().text = "LLL";
		aft.FindChild(aft_sw).GetComponent<UILabel>().text = "LLL";
		aft.FindChild(aft_sx).GetComponent<UILabel>().text = "LLL";
		
	}
	// Update is called once per frame
	#endregion
	void Update () {
	}
}
