using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The town's buildings, on the scene's "Building" object (ScenceManager.Building): each building
/// the server has opened is a child named after its openBuilding key (palace, relay, luckyTree...),
/// made from the view Building/&lt;key&gt;; a building not yet opened is absent.
/// </summary>
public class BuildingManager : MonoBehaviour
{
	/// <summary>
	/// True while SetOpenBuild is adding buildings; Main_Info waits for it before the building tips.
	/// </summary>
	public bool isCreating = false;

	void Awake()
	{
		ScenceManager.Building = this;
	}

	/// <summary>
	/// Adds the opened buildings that the scene does not have yet. A null openBuilding (a scene
	/// loaded without a reply) leaves the scene as it is.
	/// </summary>
	public void SetOpenBuild(ISFSObject openBuilding, bool isNewBird)
	{
		if (openBuilding == null)
		{
			return;
		}
		isCreating = true;
		foreach (string key in openBuilding.GetKeys())
		{
			GameObject o = Resources.Load("Building/" + key) as GameObject;
			if (transform.FindChild(key) != null || o == null)
			{
				continue;
			}
			GameObject build = Instantiate(o) as GameObject;
			build.name = key;
			build.transform.parent = transform;
			build.transform.localPosition = o.transform.localPosition;
			build.transform.localScale = o.transform.localScale;
		}
		isCreating = false;
	}
}
