using UnityEngine;

/// <summary>
/// The forced new-player guide (prefab Guide/StrongGuide). While isStrongGuide is set, the other
/// screens hold back their own pop-ups and the weak guide; the server tells the stage reached.
/// </summary>
public class StrongGuidanceManager : MonoBehaviour
{
	public static bool isStrongGuide = false;
	public static int newbieGuideStrongStageId;
}
