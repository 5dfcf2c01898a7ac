/*
 * Lazily finds the GameObject named UISystemManager on first access and caches its component;
 * uiManager reads the serialized UIManager through it.
 */
using UnityEngine;

public class UISystemManager : MonoBehaviour
{
	private static UISystemManager s_instance = null;
	[SerializeField]
	private UIManager _uiManager;
	public static UISystemManager Instance
	{
		get
		{
			if (object.ReferenceEquals(s_instance, null))
			{
				GameObject obj = GameObject.Find("UISystemManager");
				// When not found it logs and returns null, so reading uiManager then throws
				// NullReferenceException.
				if (obj == null)
				{
					Debug.LogError("no find UISystemManager");
					return s_instance;
				}
				s_instance = obj.GetComponent<UISystemManager>();
			}
			return s_instance;
		}
	}
	public static UIManager uiManager
	{
		get
		{
			return Instance._uiManager;
		}
	}
}
