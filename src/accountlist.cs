/*
 * Keeps a per-scene list of account names in PlayerPrefs and shows it in a popup list, filling the
 * account label when an entry is picked. Entries sit under keys made of the loaded level name,
 * "account_num" and an index from 0, and are read until the first missing index. Slot 0 always
 * holds the last saved account.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class accountlist : MonoBehaviour
{
	public UIPopupList list;
	public UILabel _account;
	void Start ()
	{	
		// Saving accounts is on by default: the flag is created as 1 when absent, and only the
		// value 1 enables the list.
		if (!PlayerPrefs.HasKey ("open_save_account"))
		{
			PlayerPrefs.SetInt ("open_save_account", 1);
		}
		if (PlayerPrefs.GetInt ("open_save_account") == 1)
		{
			set_list ();	
		}

		PlayerPrefs.SetString ("local", "in");	
		
		PlayerPrefs.SetString ("sdf", "我叫阿明啊");	
	}
	
	void OnGUI ()
	{
	}
	
	void set_list ()
	{
		string _name_level = Application.loadedLevelName;
		List<string> _li = new List<string> ();
		int i = 0;
		bool _hav = PlayerPrefs.HasKey (_name_level + "account_num0");
		if (!_hav)
		{
			list.items = _li;
			return;	
		}
		while (PlayerPrefs.HasKey (_name_level + "account_num" + i.ToString()))
		{
			
			string _str = PlayerPrefs.GetString (_name_level + "account_num" + i.ToString ());
			// If an account name is itself a key, its stored value is appended after "/" with
			// "|||" removed; st cuts everything from the "/" again.
			if (PlayerPrefs.HasKey (_str))
			{
				_str = _str + "/" + PlayerPrefs.GetString (_str).Replace ("|||", string.Empty);
			}
			_li.Add (_str);
			i++;
		}
		
		// Slot 0 goes first and the remaining slots are reversed. Example: saving A, B, C in turn
		// stores [C, A, B], and the list shows C, B, A.
		List<string> _li2 = new List<string> ();
		int _j = _li.Count;
		_li2.Add (_li [0]);
		for (; _j > 1; _j--)
		{
			_li2.Add (_li [(_j - 1)]);	
		}
		

		list.items = _li2;
		list.selection = list.items [0];
	}
	
	void OnSelectionChange ()
	{
		StartCoroutine (st ());
	}
	
	IEnumerator st ()
	{
		yield return new WaitForSeconds(0.1f);
		if (PlayerPrefs.GetInt ("open_save_account") == 1)
		{
			string levelame = Application.loadedLevelName;
			// Picking the placeholder entry leaves the labels unchanged.
			if (list.selection == "无账号")
			{
				yield break;
			}
			_account.text = list.selection;
			list.transform.FindChild ("Label").GetComponent<UILabel> ().text = list.selection;
			
			string tex = list.selection;
			if (tex.Contains ("/"))
			{
				tex = tex.Substring (0, tex.IndexOf ("/"));	
			}
			_account.text = tex;
		}
	}
	
	public void save_account (string account)
	{
		string _level_name = Application.loadedLevelName;
		// An account already stored swaps places with slot 0. A new account takes slot 0, and the
		// previous slot 0 moves to the first free index. Saving the current slot 0 again changes
		// nothing.
		if (!PlayerPrefs.HasKey (_level_name + "account_num0") || PlayerPrefs.GetString (_level_name + "account_num0") == string.Empty)
		{
			PlayerPrefs.SetString (_level_name + "account_num0", account);	
		}
		else
		{
			string _temp_account = PlayerPrefs.GetString (_level_name + "account_num0");
			int i = 0;

			while (PlayerPrefs.HasKey (_level_name + "account_num" + i.ToString()))
			{
				
				if (PlayerPrefs.GetString (_level_name + "account_num" + i.ToString ()) == account)
				{
					
					PlayerPrefs.SetString (_level_name + "account_num0", account);
					PlayerPrefs.SetString (_level_name + "account_num" + i.ToString (), _temp_account);
					return;		
				}		
				i++;
			}
			
			PlayerPrefs.SetString (_level_name + "account_num0", account);
			PlayerPrefs.SetString (_level_name + "account_num" + i.ToString (), _temp_account);
			
		}	
	}
	
	public void save_account (bool not_sdk)
	{ 
		if (not_sdk)
		{	
			save_account (_account.text);
		}
	}
	
}
