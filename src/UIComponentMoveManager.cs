/*
 * On start keeps the screen awake, sets both cameras' aspect to w / h, and picks an orthographic
 * size by comparing the real resolution with the w × h design size; the tip camera copies the main
 * one.
 */
using UnityEngine;

public class UIComponentMoveManager : MonoBehaviour {

	public int h;
	public int w ;
	public Camera _camera;
	public Camera _TipCamera;
	[SerializeField]
	private Vector2[] screen;
	[SerializeField]
	private float[] size;
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_camera.aspect = (float)w/(float)h;
		_TipCamera.aspect = _camera.aspect;
		Vector2 currentSize = new Vector2( Screen.width, Screen.height);
		// An exact match takes 0.995, the same as a scale of 1 below.
		if(currentSize == new Vector2(w ,h))
		{
			_camera.orthographicSize = 0.995f;
			_TipCamera.orthographicSize = 0.995f;
			return;
		}
		float  xscale = w/currentSize.x;
		float yscale  = h/currentSize.y;
		float resultSacle = 0;
		bool  isLandscape = false;

		//横竖屏幕
		if(w > h )
		{
			isLandscape = true;
		}
		// Smaller on both axes: the last rule that applies wins. Design 960×640 on 480×400 gives
		// scales 2 and 1.6; min 1.6, landscape max 2, taller ratio 0.83 > 0.67 back to 1.6, size
		// 1.595.
		if(currentSize.x < w && currentSize.y < h )
		{	
			resultSacle = xscale;
			if(yscale < xscale)
			{
				resultSacle = yscale;
			}
			if(isLandscape)
			{
				resultSacle = xscale;
				if(yscale > xscale)
				{
					resultSacle = yscale;
				}
			}
			if(((float)currentSize.y/(float)currentSize.x) > ((float)h/(float)w))
			{
				resultSacle = xscale;
				if(yscale < xscale)
				{
					resultSacle = yscale;
				}
			}
		}
		else if(currentSize.x < w &&  !(currentSize.y < h))
		{
			resultSacle = xscale;
			if(yscale < xscale)
			{
				resultSacle = yscale;
			}
		}
		else if(currentSize.y < h &&  !(currentSize.x < w))
		{
			resultSacle = xscale;
			if(yscale > xscale)
			{
				resultSacle = yscale;
			}
		}
		else if(((float)currentSize.y/(float)currentSize.x) > ((float)h/(float)w))
		{
			resultSacle = xscale;
			if(yscale < xscale)
			{
				resultSacle = yscale;
			}
		}
		else
		{
			// Design 960×640 on 1136×640 ends here (ratio 0.56): max(0.845, 1) = 1, size 0.995.
			resultSacle = xscale;
			if(yscale > xscale)
			{
				resultSacle = yscale;
			}
		}
		_camera.orthographicSize = resultSacle-0.005f;
		_TipCamera.orthographicSize = resultSacle-0.005f;
	}
}
