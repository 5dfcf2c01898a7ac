/*
 * Instantiates the prefab at UI/Login/ plus the given name under the parent, at zero position and
 * unit scale, and gives it that name; a missing prefab only logs the path.
 */
using UnityEngine;

public class LoginManager  {
	private string path = "UI/Login/";
	public LoginManager()
	{
	}
	public void LoadUI(string _name,Transform _parent) {
		GameObject obj = Resources.Load(path+_name) as GameObject;
		if(obj == null)
		{
			Debug.Log(path+_name);
			return;
		}
		GameObject go = GameObject.Instantiate(obj.gameObject) as GameObject;
		
		go.transform.parent = _parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.name = _name;
	}
}
