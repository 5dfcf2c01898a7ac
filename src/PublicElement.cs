/*
 * Holds lookup tables set in the inspector, such as quality names and colours, cities, head names,
 * country names, currency icons and damage label offsets, and returns them by index. Most
 * single-entry getters take 1-based indexes. The rolePosLater and damage offset getters use the
 * index as given, with no range check. Start overwrites the first five colour entries with NGUI
 * "[RRGGBB]" colour tags, which are placed in front of label text.
 */
using UnityEngine;

public class PublicElement : MonoBehaviour 
{
	[SerializeField] private string[] col;
	[SerializeField] private string[] qualityName;
	[SerializeField] private string[] city;
	[SerializeField] private string[] roleHeadName;
	[SerializeField] private int[] rolePosLater;
	[SerializeField] private string[] roleCountryName;
	[SerializeField] private string[] monbers;
	[SerializeField] private string[] RolePathCity;
	[SerializeField] private string[] RoleType;
	[SerializeField] private string[] RoleCity;
	[SerializeField] private string[] CurrencyIcon;
	[SerializeField] private string[] IconCurrency;
	[SerializeField] private int[] DamgePosXPlay;
	[SerializeField] private int[] DamgePosXEmeny;
	
	public string[] GetCol()
	{
		return col;
	}
	void Start()
	{
		// These writes need col to hold at least five entries from the inspector.
		col[0] = "[6C6C6C]";
		col[1] = "[00CC00]";
		col[2] = "[00aeef]";
		col[3] = "[dd23ff]";
		col[4] = "[ff2222]";
	}
	// public get array
	public string[] GetQualyName()
	{
		return qualityName;
	}
	// return color
	public string GetQualiCol(int _count)
	{
		// _count is 1-based. With _count 2 the result is "[00CC00]" followed by qualityName[1].
		// Both arrays are indexed alike, so col needs as many entries as qualityName.
		if(_count <= qualityName.Length)
		{
			string _name = qualityName[_count -1];
			string _col = col[_count -1];
			return _col + _name;
		}	
		return string.Empty;
	}
	
	public string GetQuali_Color(int _count)
	{
		// _count - 1 < Length is the same upper bound as _count <= Length in GetQualiCol. Only the
		// colour tag is returned.
		if(_count - 1 < qualityName.Length)
		{
			string _col = col[_count -1];
			return _col;
		}
		return string.Empty;
	}
	
	public string GetCity(int _city)
	{
		// Any index outside 1 to city.Length gives an empty string.
		if(_city <=0 || _city > city.Length)
			return string.Empty;
		return city[_city - 1];
	}
	
	public string GetHeadName(int _index)
	{
		if(_index <=0 || _index > roleHeadName.Length)
			return string.Empty;
		return roleHeadName[_index - 1];
	}

	public int GetRoleLater(int _pos)
	{		
		return rolePosLater[_pos];
	}
	public string GetCountryName(int _index)
	{
		// Unlike GetCity, an out-of-range index falls back to the first country name instead of an
		// empty string.
		if(_index <=0 || _index > roleCountryName.Length)
			return roleCountryName[0];
		return roleCountryName[_index - 1];
	}
	
	public string[] GetMonbers()
	{
		return monbers;
	}
	
	public string[] GetRolePathCity()
	{
		return RolePathCity;
	}
	
	public string[] GetRoleType()
	{
		return RoleType;
	}
	
	public string GetRoleCity(int _city)
	{
		// The range here is fixed at 1 to 3 rather than taken from RoleCity's length. Anything
		// outside it gives the first entry.
		if(_city <=0 || _city > 3)
			return RoleCity[0];
		return RoleCity[_city - 1];
	}	
	
	public string GetCurrencyIcon(string _name)
	{
		// Matches by substring and takes the first IconCurrency entry that contains _name. The
		// icon at the same position in CurrencyIcon is returned, and an empty string if none
		// matches.
		for(int i = 0; i < IconCurrency.Length;i++)
		{
			if(IconCurrency[i].Contains(_name))
			{
				return CurrencyIcon[i];
			}
		}
		return string.Empty;
	}
	
	public int GetDamgePosPlay( int count)
	{
		return DamgePosXPlay[count];
	}
	public int GetDamgePosXEmeny( int count)
	{
		return DamgePosXEmeny[count];
	}
}
