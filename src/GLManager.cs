using UnityEngine;

public class GLManager : MonoBehaviour {
	public string path;//读取Prefab的路径
	
	//---GZ_info-----
	public string gz_gz; // 功座
	public string gz_sw; // 声望
	//---LQ_info-----
	public string lq_jb; // 铜币
	//---QZ_info-----
	public string qz_jb; // 铜钱
	//---SM info	
	public string sm_; // '师门讨伐'
	#region 功座信息 GZinfo
	/// <summary>
	/// Load_s this instance.
	/// 加载GZPrefab
	/// </summary>
	public void LoadGZ_BG()
	{
		// Loads the prefab at path under this object and fills it at once; a missing prefab or one
		// without GZManager fails here.
		GameObject load = Resources.Load(path) as GameObject;
		GameObject go = Instantiate(load) as GameObject;
		go.transform.parent = transform;
		go.name = load.name;
		go.transform.localPosition = new Vector3(0,0,-15);
		go.transform.localScale = Vector3.one;
		go.GetComponent<GZManager>().AssignmentDes(); // 赋值数据
		
	}
	#endregion
	
	#region 赋值数据
	/// <summary>
	/// assignments the description.
	/// 赋值数据
	/// </summary>
	public void AssignmentDes()
	{
		Transform gz_gzL = transform.FindChild(gz_gz);
		Transform gz_swL = transform.FindChild(gz_sw);
		Transform lq_jbL = transform.FindChild(lq_jb);
		Transform qz_jbL = transform.FindChild(qz_jb);
		Transform sm_L = transform.FindChild(sm_);
		
		// All five labels must exist; if any is missing nothing is written, only an error is
		// logged.
		if(gz_gzL==null||gz_swL==null||lq_jbL==null||qz_jbL==null||sm_L==null)
		{
			Debug.LogError("--find glmanager child fiad-");
			return;
		}
		// Every label gets fixed placeholder text, not values from data.
		gz_gzL.GetComponent<UILabel>().text = "XXXXX";
		gz_swL.GetComponent<UILabel>().text = "XXXXX";
		lq_jbL.GetComponent<UILabel>().text = "XXXXX";
		qz_jbL.GetComponent<UILabel>().text = "XXXXX";
		sm_L.GetComponent<UILabel>().text = "XXXXX";
		
		
	}
	#endregion
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
