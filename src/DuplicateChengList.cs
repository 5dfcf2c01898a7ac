/*
 * Builds or refreshes one city entry per dungeon in the list panel from index-matched status and
 * dungeon id arrays, placing new entries at the inspector positions in pos. Entries are found
 * again by their name, the dungeon id, so repeated calls update the same objects instead of adding
 * copies.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X;

public class DuplicateChengList : MonoBehaviour
{
	[SerializeField]
	Vector3[] pos;
	[SerializeField]
	Transform cheng;
	void Start()
	{
	}
	/// <summary>
	/// 初始化城
	/// </summary>
	/// <param name="_status">状态(未攻破,攻破)</param>
	/// <param name="_dungenons">城ID</param>
	/// <param name="_curfight">当前挑战到几城</param>
	public void InitChengList(int[] _status, int[] _dungenons, int _curfight,Dictionary<int, string> masterMap)
	{

		// Only the first DuplicateInfo of each dungeon id is read, for its name. An id missing
		// from this table throws KeyNotFoundException.
		Dictionary<int, List<DuplicateInfo>> dupInfo = _System.dateBase.duplicate;
		//index 是城序列
		for (int index = 0; index < _status.Length; index++)
		{
			// Cities beyond the number of positions are skipped. _dungenons needs at least as many
			// entries as the cities shown.
			if (index < pos.Length)
			{
				Transform _cheng = isInit(_dungenons[index].ToString());
				if (_cheng == null)
				{
					GameObject _oCheng = Instantiate(cheng.gameObject) as GameObject;
					_oCheng.name = _dungenons[index].ToString();
					_oCheng.transform.parent = base.transform;
					_cheng = _oCheng.transform;
					_cheng.localPosition = pos[index];
					_cheng.localScale = Vector3.one;
				}

				if (WeakGuide.isWeakGuide)
				{
					_cheng.GetComponent<UIDragPanelContents>().enabled = false;
				}

				Transform _texture = _cheng.FindChild("texture");

				UISprite _loSprite = (UISprite)_texture.GetComponent(typeof(UISprite));
				UILabel _loLabel = (UILabel)_cheng.FindChild("Name").GetComponent(typeof(UILabel));
				_loLabel.text = dupInfo[_dungenons[index]][0].dupName;

				UILabel _loMasterLabel = (UILabel)_cheng.FindChild("master").GetComponent(typeof(UILabel));

				// The first city gets the weapon icon and the second the armor icon; all later
				// cities hide the tool sprite.
				if (index < 2)
				{
					UISprite _tools = (UISprite)(_cheng.FindChild("tool")).GetComponent(typeof(UISprite));
					if (index == 0)
					{
						_tools.spriteName = "icon_weapon";
					}
					else
					{
						_tools.spriteName = "icon_arom";
					}
					_tools.enabled = true;
				}
				else
				{
					((UISprite)(_cheng.FindChild("tool")).GetComponent(typeof(UISprite))).enabled = false;
				}

				// activeid 1 or 2 picks the isS sprite. Any other non-zero value shows it with
				// whatever sprite it already has.
				if (UISystemManager.uiManager.duplicate.activeid != 0)
				{
					switch (UISystemManager.uiManager.duplicate.activeid)
					{
					case 1:
						_cheng.FindChild("isS").GetComponent<UISprite>().spriteName = "yingui";
						break;
					case 2:
						_cheng.FindChild("isS").GetComponent<UISprite>().spriteName = "jingui";
						break;
					}

					_cheng.FindChild("isS").GetComponent<UISprite>().enabled = true;
				}
				

				if (masterMap.ContainsKey(_dungenons[index]))
				{
					_loMasterLabel.text = "【" + masterMap[_dungenons[index]] + "】";
				}
				else
				{
					_loMasterLabel.text = string.Empty;
				}

				// Status 0 leaves the texture sprite as the template set it. Status 2 also shows
				// the isSheng mark.
				switch (_status[index])
				{
					case 0://锁住
						break;
					case 1://未攻打
					_loSprite.spriteName = "icon_city0";
						break;
					case 2://已攻打

					_loSprite.spriteName = "icon_city0";
					Transform _sheng = _cheng.FindChild("isSheng");

					((UISprite)_sheng.GetComponent(typeof(UISprite))).enabled = true;

					break;
				}
				if (UISystemManager.uiManager.InnerCity_ChengID != -1 && SaoDang.time_can_go == true)
				{
					// InnerCity_ChengID counts from 1: city 3 places the attack texture at pos[2].
					// This runs on every pass of the loop with the same position.
					transform.parent.parent.GetComponent<duplicateBGInfo>().SetAtkTexturePos(pos[UISystemManager.uiManager.InnerCity_ChengID - 1]);
				}

			}

		}


	}

	private Transform isInit(string childName)
	{
		return transform.FindChild(childName);
	}
}
