using UnityEngine;

/// <summary>
/// The soft new-player guide (prefab Guide/WeakGuide under UIManager). The server's weak stage
/// (Setsteps) tells which step is on; each screen polls weakType and points the arrow, with one of
/// the hint strings, at what the player should tap next. It also shows the notice of a building
/// that has just opened.
/// </summary>
public class WeakGuide : MonoBehaviour
{
	public static bool isWeakGuide = false;
	public static eWeakGuideType weakType;
	/// <summary>
	/// True while a new-building notice is up; the main screen's buttons wait until it is closed.
	/// </summary>
	public static bool isShowNewBuilding = false;

	private static WeakGuide s_guide;

	/// <summary>
	/// The arrow: a child "Label" holds the hint, children "left" and "right" the pointer sprites.
	/// </summary>
	public GameObject arrow;
	public string[] strDes;
	/// <summary>
	/// Text of each building's notice, by eBuildingName.
	/// </summary>
	public string[] buildingDes;

	private Transform newBuilding;

	void Awake()
	{
		s_guide = this;
		arrow.SetActiveRecursively(false);
	}

	void OnDestroy()
	{
		if (s_guide == this)
		{
			s_guide = null;
		}
		isShowNewBuilding = false;
	}

	void Update()
	{
		// The notice destroys itself when confirmed.
		if (isShowNewBuilding && newBuilding == null)
		{
			isShowNewBuilding = false;
		}
	}

	/// <summary>
	/// The weak stage sent by the server; stage 1 is eWeak_0.
	/// </summary>
	public static void Setsteps(int stage)
	{
		weakType = (eWeakGuideType)stage;
	}

	/// <summary>
	/// Hides or shows the arrow, as when a panel opens over the screen it points into.
	/// </summary>
	public static void SetGuideObjShow(bool show)
	{
		if (s_guide != null)
		{
			s_guide.SetArrowEnable(show);
		}
	}

	public void SetArrow(Vector3 pos, string des, eArrowType type)
	{
		arrow.SetActiveRecursively(true);
		arrow.transform.position = pos;
		arrow.transform.FindChild("Label").GetComponent<UILabel>().text = des;
		arrow.transform.FindChild("left").gameObject.SetActiveRecursively(type == eArrowType.left);
		arrow.transform.FindChild("right").gameObject.SetActiveRecursively(type == eArrowType.right);
	}

	public void SetArrowEnable(bool enable)
	{
		arrow.SetActiveRecursively(enable);
	}

	public void SetNewBuildingEnable(bool enable)
	{
		if (enable && newBuilding == null)
		{
			newBuilding = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform);
		}
		else if (!enable && newBuilding != null)
		{
			Destroy(newBuilding.gameObject);
			newBuilding = null;
		}
		isShowNewBuilding = enable;
	}

	public void SetNewBuildingInfo(eBuildingName building)
	{
		string des = (int)building < buildingDes.Length ? buildingDes[(int)building] : string.Empty;
		NewBuildingTitle title = newBuilding.GetComponent<NewBuildingTitle>();
		title.StartCoroutine(title.SetInform(des, building));
	}
}
