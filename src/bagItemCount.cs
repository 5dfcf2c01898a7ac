/*
 * On start fills a bag grid: direct child i shows _System.bagPack.weapon[i], its own children set
 * by name, hiding isChoose, plus isHave when the count is 0 and isNew when not new.
 */
using LitJson;
using UnityEngine;

public class bagItemCount : UnityEngine.MonoBehaviour {
	
	Transform[] child;

	void Start () {
		
		int itemLength = GetChildrenByTransform(transform).Length;
		child = new Transform[itemLength];

		child = GetChildrenByTransform( transform );

		for( int i = 0; i < child.Length ; i++ )
		{
			// Pairing is by index, so child order must follow the weapon list, which needs at
			// least as many entries as there are children.
			Transform[] childSecond = GetChildrenByTransform( child[i] );

			for(int j = 0; j < childSecond.Length; j++ )
			{
				if( childSecond[j].name == "Count")
				{
					childSecond[j].GetComponent<UILabel>().text = _System.bagPack.weapon[i].Count.ToString();

				}

				if( childSecond[j].name == "isChoose")
				{
					childSecond[j].active = false;
				}

				if( childSecond[j].name == "isHave" && _System.bagPack.weapon[i].Count == 0)
				{
					childSecond[j].active = false;
				}

				if( childSecond[j].name == "isNew" && !_System.bagPack.weapon[i].isNew)
				{
					childSecond[j].active = false;
				}

				if( childSecond[j].name == "item" )
				{
					// Ids below 1005 show the item; others hide it but still get the sprite name.
					if(_System.bagPack.weapon[i].id < 1005)
					{
						childSecond[j].active = true;
					}
					else
					{
						childSecond[j].active = false;
					}
					childSecond[j].GetComponent<UISprite>().spriteName = _System.bagPack.weapon[i].Name;
				}

			}
		}
	}

	
	public Transform[] GetChildrenByTransform (Transform gObj)
	{
		// This returns gObj's own Transform, since the object itself is checked first; enumerating
		// it yields direct children only, so grandchildren are never counted.
		Transform transforms = gObj.GetComponentInChildren<Transform>();//直接获取所有子物体
		int index = 0;
		int transCounts = 0;
		foreach (Transform trans in transforms)
		{
			if (trans != gObj && trans.transform.IsChildOf(gObj))
				transCounts++;
		}
		Transform[] objs = new Transform[transCounts];//将直接子物体赋值给对象数组
		foreach (Transform trans in transforms)
		{
			if (trans != gObj && trans.transform.IsChildOf(gObj))
			{
				objs[index] = trans;
				index++;
			}
		}
		return objs;
	}
}
