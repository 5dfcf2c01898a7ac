/*
 * Fades the sprite from alpha 0.2 up to 1.0 in four 0.2 steps, one per fixed update.
 */
using UnityEngine;
using System.Collections;

//图片淡入
public class Gradient : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		this.transform.GetComponent<UISprite>().alpha = 0.2f;
		for(int i=0;i<4;i++){
			yield return new WaitForFixedUpdate();
			this.transform.GetComponent<UISprite>().alpha += 0.2f;
		}
	}
	
}
