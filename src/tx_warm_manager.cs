/*
 * Runs a floating text effect. Once both tweens have stopped, the object is renamed to its label
 * text, the second tween starts, and the label fades out until the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  特效管理器
/// </summary>

public class tx_warm_manager : MonoBehaviour {
	public string _tx;//特效名称
	public UILabel tx; //文本
	public Transform tx_t;// 文本偏移量
	public TweenPosition _tran_po;
	public TweenPosition tx_po; // tween_position
	
	private float speed = 50f;
	private void Awake()
	{
		tx.text = string.Empty;

	}
	
	
	void Update () {
			
			// While BattlerUI is open, an object whose name differs from its label text is hidden
			// if the text carries the [00aeef] tag, and destroyed otherwise.
			if(UISystemManager.uiManager.transform.FindChild("BattlerUI")){//如果战场开启--防止active = false
				if(transform.name != tx.text)
				{
					if(tx.text.Contains("[00aeef]"))
					{
						transform.gameObject.SetActiveRecursively(false);
					}
					else
					{
						Destroy(transform.gameObject);
					}
				}
				
						
			}
		if(_tran_po.enabled == false && tx_po.enabled == false){
			
				transform.name = tx.text;
				tx_po.enabled = true;
			
				if(transform.gameObject.active){
						StartCoroutine(color_change());	
				}
		}
		
	}
	
	IEnumerator color_change()
	{
		Color c = tx.color;
		if(c.a < 0)
		{
			yield break;	
		}
		yield return new WaitForSeconds(0.1f);
			
		// Alpha drops by 0.075 every 0.1 s, so starting from 1 it goes below 0 after 14 steps,
		// about 1.4 s.
		c.a -= 0.075f;//每次消失0.075
		tx.color = c;
		if(c.a < 0)
		{
			Destroy(transform.gameObject);
		}
		StartCoroutine(color_change());
	}
}
