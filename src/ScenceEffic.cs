using UnityEngine;

/// <summary>
/// Tips over the city's buildings (ScenceManager.scenceEffect): the watering tip over the lucky
/// tree and one tip a building flag of Main_Info's building tips. All of them hide while the city
/// camera is off.
/// </summary>
public class ScenceEffic : MonoBehaviour
{
	/// <summary>
	/// The lucky tree holds a ruyi fruit to pick (flag 6 of the building tips).
	/// </summary>
	public static bool isHaveruyiguo = false;

	public GameObject waterTip;
	/// <summary>
	/// One tip a flag, in Main_Info's order: 0 challenge reward, 1 salary, 3 caravan, 4 palace
	/// upgrade, 5 challenge, 6 ruyi fruit, 7 levy, 8 caravan done.
	/// </summary>
	public GameObject[] buildingTips = new GameObject[0];

	private bool isWater;
	private bool isShow = true;
	private bool[] tipShow = new bool[0];

	public void SetIsWater(bool water)
	{
		isWater = water;
		ShowTips();
	}

	public void OpenBuildingTip(bool[] show)
	{
		tipShow = show;
		ShowTips();
	}

	public void SetEffect(bool show)
	{
		isShow = show;
		ShowTips();
	}

	private void ShowTips()
	{
		if (waterTip != null)
		{
			waterTip.SetActiveRecursively(isShow && isWater);
		}
		for (int i = 0; i < buildingTips.Length; i++)
		{
			if (buildingTips[i] != null)
			{
				buildingTips[i].SetActiveRecursively(isShow && i < tipShow.Length && tipShow[i]);
			}
		}
	}
}
