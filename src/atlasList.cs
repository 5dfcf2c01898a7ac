/*
 * Returns the named sprite from the first atlas whose name contains _nameAtlas as a substring, or
 * null when none does.
 */
using UnityEngine;

public class atlasList : MonoBehaviour {
	
	[SerializeField]
	public UIAtlas[] mAtlasList;

	void Start () {
	
	}

	public UIAtlas.Sprite GetAtlasSprite ( string _nameAtlas ,string _nameSprite)
	{
		foreach(UIAtlas atlasIndex in mAtlasList)
		{
			if(atlasIndex.name.Contains(_nameAtlas))
			{
				return atlasIndex.GetSprite(_nameSprite);
			}
		}
		return null;
	}
	
}
