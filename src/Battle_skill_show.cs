/*
 * Shows a hero or monster portrait and a skill name on a skill announcement panel. find_texture
 * loads the portrait from Resources and records every asset it loads. set_skill_name spreads the
 * name's characters over fixed labels. DestroyResource unloads the recorded assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battle_skill_show : MonoBehaviour {
	public UITexture uit;
	public UILabel[] _name;
	public bool _face;
	private List<Object> _resList = new List<Object>();
	/// <summary>
	/// id 0 loads a generic portrait keyed by sex and then typeHero, so sex 1 with typeHero 2 gives
	/// General_show/12.
	/// </summary>
	public void find_texture(int id,bool type,int sex,int typeHero)
	{
		if(id == 0)
		{
			Object tex = Resources.Load("General_show/"+sex+typeHero);
			_resList.Add(tex);
			uit.material.mainTexture = tex as Texture;
		}
		else
		{
			string headname = string.Empty;
			if(_System.dateBase.roleInfo.ContainsKey(id))
			{
				headname = _System.dateBase.roleInfo[id].headName;
			}
			// For defender types 2, 6 and 7 with type false, id is read as a monster: a nonempty
			// skillshow texture is used and the method returns, otherwise roleicon replaces the
			// head name.
			if(_System.netWorld.GetDefendInfo().type == 2 || _System.netWorld.GetDefendInfo().type == 6 || _System.netWorld.GetDefendInfo().type == 7)
			{
				
				if(!type)
				{
					Debug.Log("skillname="+_System.dateBase.monster[id].monsterName + "__" + _System.dateBase.monster[id].skillshow);
					if(_System.dateBase.monster[id].skillshow!=string.Empty)
					{
						headname = _System.dateBase.monster[id].skillshow;
						Object obj = Resources.Load("General_show/monster/"+headname);
						
						Texture2D t = obj as Texture2D;
						if(t != null)
						{
							_resList.Add(obj);
							uit.material.mainTexture = t;
						}else
						{
							Debug.Log("General_show/monser/"+headname+"=null");
						}
						return;
					}
					headname = _System.dateBase.monster[id].roleicon;
				}
			}
			// Tries quality folders 1 to 4; each hit overwrites the texture, so the highest folder
			// holding the name wins, while every hit stays in _resList.
			for(int i=1;i<5;i++)
			{
				Object res = Resources.Load("General_show/quality"+i+"/"+headname);
				Texture2D t = res as Texture2D;
				if(t != null)
				{
					_resList.Add(res);
					uit.material.mainTexture = t;
				}
			}
			
		}
		
	}
	/// <summary>
	/// Lengths 2, 3 and 4 fill different label slots (2: 0 and 2; 3: 0, 4, 3; 4: 0 to 3); any other
	/// length leaves the labels as they were.
	/// </summary>
	public void set_skill_name(string name)
	{
		int k = name.Length;
		if(!_face)
		{
			// With _face false the labels' shared parent moves to x 69.
			_name[0].transform.parent.localPosition = new Vector3(69,0,0);
		}
		if(k==2)
		{
			_name[0].text = name.Substring(0,1);
			_name[2].text = name.Substring(1,1);
		}
		if(k==4)
		{
			for(int i=0;i<4;i++)
			{
				_name[i].text = name.Substring(i,1);
			}
		}
		if(k==3)
		{
			_name[0].text = name.Substring(0,1);
			_name[4].text = name.Substring(1,1);
			_name[3].text = name.Substring(2,1);
		}
	}
	/// <summary>
	/// Entries are set to null but not removed, so the list keeps its length.
	/// </summary>
	public void DestroyResource()
	{
		for(int i = 0;i<_resList.Count;i++)
		{
			Resources.UnloadAsset(_resList[i]);
			_resList[i] = null;
		}
	}
}
