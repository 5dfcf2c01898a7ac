/*
 * Plays two TweenPosition animations one after the other, then stores the transform passed in as
 * publicUI. When eMove is _delete, UIPosInit destroys the UI stored in publicUI. The other two
 * move types do nothing.
 */
using UnityEngine;
using System.Collections;

public class UIMove : MonoBehaviour 
{
	public Transform MoveUI;
	public Transform publicUI;
	public eTypeMove eMove;
	void UIPosInit()
	{
		 
		switch (eMove)
		{
		case eTypeMove._delete:
			if (publicUI!=null)
			{
				UISystemManager.uiManager.DestroyResources(publicUI.gameObject);
			}
			break;
		case eTypeMove._trembling:
			break;
		case eTypeMove._yield:
			break;
		}
	}
	public IEnumerator Startpp(Transform tran)
	{
		TweenPosition tween  = tran.GetComponent<TweenPosition>();
		// Tween callbacks go to this object.
		tween.eventReceiver = transform.gameObject;
		// Yielding a plain object waits one frame before the tween is enabled.
		yield return tween;
		tween.enabled = true;
		tween.style =  UITweener.Style.PingPong;
		// Each tween runs in PingPong for one duration, then is switched to Once for one more
		// duration. The MoveUI tween starts only after the first tween's two waits.
		yield return new WaitForSeconds(tween.duration);
		tween.style =  UITweener.Style.Once;
		yield return new WaitForSeconds(tween.duration);
		TweenPosition _tween = MoveUI.GetComponent<TweenPosition>();
		_tween.enabled = true;
		_tween.style = UITweener.Style.PingPong;
		yield return new WaitForSeconds(_tween.duration);
		_tween.style = UITweener.Style.Once;
		yield return new WaitForSeconds(_tween.duration);
		publicUI =  tran;

	}
}
