/*
 * Moves up to five number markers over formation slots. Set_icon_pos takes five slot numbers and
 * places one marker per entry that is not -1 on the slot child with that name. It then hides the
 * markers that are left over. Until Start sets show_lock, every marker is hidden.
 */
using UnityEngine;

public class BuZhen_num_show : MonoBehaviour {
	public Transform[] icon_num;
	public UISprite[] icon;
	public Transform buzhen_pos;
	public bool show_lock = false;
	/// <summary>
	/// 保存5位上的图片
	/// </summary>
	public int[] icon_n_save;
	void Start () {
		show_lock = true;
	}

	void set_icon_save(int[] icon_n){
		int con = icon_n.Length;
		icon_n_save = new int[con];
		icon_n_save = icon_n;
	}
	/// <summary>
	/// 设置位置
	/// 传入一个int数组
	/// </summary>
	public void Set_icon_pos(int[] icon_n){
		set_icon_save(icon_n);
		int nu = 0;
		if(!show_lock){
			nu = 0;
			for(; nu < 5; nu ++){
				icon[nu].enabled = false;
			}
			return;
		}
		nu = 0;
		for(int i = 0; i < 5; i ++){
			if(icon_n[i] != -1){
				icon_num[nu].localPosition = buzhen_pos.FindChild(icon_n[i].ToString()).localPosition;
				icon[nu].enabled = true;
				nu ++;
			}
		}
		for(; nu < 5; nu ++){
			icon[nu].enabled = false;
		}
	}
}
